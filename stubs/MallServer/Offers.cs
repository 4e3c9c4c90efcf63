// Replacement of the 1688 item pages (detail.1688.com) and of the image hosts (cbu01.alicdn.com,
// img.pddpic.com), part of MallServer.
//
// Item page format (read by AppBase.ItemAnalyze):
//   GET https://detail.1688.com/offer/<id>.html -> HTML page, 404 for an unknown id. The offer is embedded as
//   JSON (HTML-safe escaped) in  <script id="offer-data" type="application/json"> ... </script> :
//   {"offerId","subject","description","onSale":bool,"postage":yuan,"deliveryHours":int,
//    "attributes":[{"name","value"}],"images":[url],"details":[url],
//    "skuModels":[{"name","options":[{"name","image":url|null}]}],
//    "skus":[{"specs":[option name per model, in skuModels order],"price","stock","onSale","skuId"}]}
// Images:
//   GET https://cbu01.alicdn.com/img/ibank/<name>_<W>x<H>.jpg -> a generated JPEG of W x H.
//   GET https://img.pddpic.com/open/<n>.jpeg -> an image stored by pdd.goods.image.upload.
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MallServer
{
    public class OfferSite
    {
        private readonly ServerData Data;
        private readonly State State;
        private readonly ConcurrentDictionary<string, byte[]> Generated = new ConcurrentDictionary<string, byte[]>();
        private static readonly Regex OfferPath = new Regex(@"^/offer/(\d+)\.html$");
        private static readonly Regex AliImagePath = new Regex(@"^/img/ibank/(.+)_(\d+)x(\d+)\.jpg$");
        private static readonly Regex PddImage = new Regex(@"^https://img\.pddpic\.com/open/([0-9a-f]+)\.jpeg$");

        /// <summary>
        /// Every use of System.Drawing holds this lock.
        /// </summary>
        public static readonly object DrawingLock = new object();

        public OfferSite(ServerData data, State state)
        {
            Data = data;
            State = state;
        }

        public static string PddImageUrl(string name) => "https://img.pddpic.com/open/" + name + ".jpeg";

        /// <summary>
        /// n of https://img.pddpic.com/open/n.jpeg, null for another URL.
        /// </summary>
        public static string PddImageName(string url)
        {
            var m = PddImage.Match(url ?? string.Empty);
            return m.Success ? m.Groups[1].Value : null;
        }

        public Reply HandleOffer(Req req)
        {
            var m = OfferPath.Match(req.Path);
            JObject offer = m.Success ? Data.GetOffer(m.Groups[1].Value) : null;
            if (offer == null)
                return Reply.Page(404, "商品不存在", "<p>您访问的商品不存在或已删除。</p>");

            var settings = new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeHtml };
            string json = JsonConvert.SerializeObject(offer, Formatting.None, settings);
            var sb = new StringBuilder();
            sb.Append("<p>").Append((bool)offer["onSale"] ? "在售" : "已下架").Append("</p>\n");
            foreach (var img in offer["images"]) sb.Append("<img src=\"").Append(Html.Enc((string)img)).Append("\" width=\"200\">\n");
            sb.Append("<p>").Append(Html.Enc((string)offer["description"])).Append("</p>\n");
            sb.Append("<script id=\"offer-data\" type=\"application/json\">").Append(json).Append("</script>");
            return Reply.Page(200, (string)offer["subject"], sb.ToString());
        }

        public Reply HandleAliImage(Req req)
        {
            var m = AliImagePath.Match(req.Path);
            if (!m.Success || !int.TryParse(m.Groups[2].Value, out int w) || !int.TryParse(m.Groups[3].Value, out int h)
                || w < 1 || h < 1 || w > 4000 || h > 4000)
                return Reply.Page(404, "404", "<p>图片不存在</p>");
            byte[] bytes = Generated.GetOrAdd(req.Path, _ => Generate(m.Groups[1].Value, w, h));
            return Reply.Bytes(bytes, "image/jpeg");
        }

        public Reply HandlePddImage(Req req)
        {
            var name = PddImageName("https://img.pddpic.com" + req.Path);
            StoredImage img = null;
            lock (State.Lock)
            {
                if (name != null) State.Images.TryGetValue(name, out img);
            }
            if (img == null) return Reply.Page(404, "404", "<p>图片不存在</p>");
            return Reply.Bytes(img.Bytes, img.ContentType);
        }

        /// <summary>
        /// A W x H JPEG: a fill coloured from the name, a frame and the name with the size.
        /// </summary>
        private static byte[] Generate(string name, int w, int h)
        {
            // libgdiplus (Mono) spins when two threads draw text at once.
            lock (DrawingLock) return Draw(name, w, h);
        }

        private static byte[] Draw(string name, int w, int h)
        {
            int hash = 17;
            foreach (char c in name) hash = unchecked(hash * 31 + c);
            var fill = Color.FromArgb(255, 80 + (hash & 0x7F), 80 + ((hash >> 8) & 0x7F), 80 + ((hash >> 16) & 0x7F));

            using (var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(bmp))
                using (var brush = new SolidBrush(fill))
                using (var pen = new Pen(Color.White, Math.Max(2, Math.Min(w, h) / 50)))
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(8, Math.Min(w, h) / 16), GraphicsUnit.Pixel))
                {
                    g.FillRectangle(brush, 0, 0, w, h);
                    g.DrawRectangle(pen, w / 20, h / 20, w - w / 10, h - h / 10);
                    g.DrawString(name + "\n" + w + "x" + h, font, Brushes.White, w / 10f, h / 10f);
                }
                using (var ms = new MemoryStream())
                {
                    var codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.MimeType == "image/jpeg");
                    var args = new EncoderParameters(1);
                    args.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 85L);
                    bmp.Save(ms, codec, args);
                    return ms.ToArray();
                }
            }
        }
    }
}
