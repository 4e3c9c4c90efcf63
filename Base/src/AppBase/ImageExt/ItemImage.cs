/*
 * Holds one product image through its life: the downloaded bytes, a JPEG re-encoding that fits an
 * ImageRule, and the uploaded address. The Need flags are derived from DestUrl, loaded data and
 * FormatState, so an image shared by several products can skip steps already done. ApplyRule hands
 * the bytes to Format on a worker thread. Format pads, scales and draws the picture onto a white
 * canvas, then Encode lowers JPEG quality until the size limit is met. ApplyRule leaves
 * FormatState unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace AppBase.ImageExt
{
    /// <summary>
    /// 商品图片: 下载, 按规则转换, 上传后的地址. 一个对象可被主图, 详情图与SKU共用(见 ItemImagePool)
    /// </summary>
    public class ItemImage : RichNetImage
    {
        /// <summary>
        /// Result of the last rule check; UnPassed blocks any further download of this image.
        /// </summary>
        public enum EFormatState
        {
            None,
            Passed,
            UnPassed,
        }

        public EFormatState FormatState { get; set; }
        public bool FormatUnPassed => FormatState == EFormatState.UnPassed;

        /// <summary>
        /// 上传后的地址
        /// </summary>
        public string DestUrl { get; set; }

        // 共用的图片只做一次: 已上传的不再下载, 转换或上传; 转换失败的不再下载
        public bool NeedDownload => string.IsNullOrEmpty(DestUrl) && !HasData && !FormatUnPassed;
        /// <summary>
        /// True only for loaded data that has not been checked yet, so a Passed or UnPassed image
        /// is not converted twice.
        /// </summary>
        public bool NeedFormat => string.IsNullOrEmpty(DestUrl) && HasData && FormatState == EFormatState.None;
        /// <summary>
        /// Depends on DestUrl alone, so it stays true for an image with no data or a failed format.
        /// </summary>
        public bool NeedUpload => string.IsNullOrEmpty(DestUrl);

        public ItemImage(string srcUrl) : base(srcUrl)
        {
        }

        /// <summary>
        /// 释放图片数据, DestUrl 保留. 转换过的数据没了, 未上传时下次要重新下载并转换; 转换失败的状态保留
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (FormatState == EFormatState.Passed)
                FormatState = EFormatState.None;
        }

        /// <summary>
        /// 按规则转换为JPEG: 需要正方形时短边补白; 缩放到规则的宽高范围内; 逐步降低质量直到不超过 MaxCapacity.
        /// 没有数据, 无法解码或达不到规则时返回 false
        /// </summary>
        public async Task<bool> ApplyRule(ImageRule rule)
        {
            // The bytes are read once into a local, so the worker thread encodes a fixed array
            // even if Data is later replaced or released.
            byte[] src = Data;
            if (src == null || src.Length == 0)
                return false;
            // Decoding and encoding run on the thread pool; a null result means the rule could not
            // be met, and Data is left unchanged.
            byte[] dest = await Task.Run(() => Format(src, rule));
            if (dest == null)
                return false;
            Data = dest;
            return true;
        }

        static byte[] Format(byte[] src, ImageRule rule)
        {
            try
            {
                using (var ms = new MemoryStream(src))
                using (var img = Image.FromStream(ms))
                {
                    int w = img.Width, h = img.Height;
                    if (w <= 0 || h <= 0)
                        return null;
                    // 画布: 正方形时取长边
                    int cw = w, ch = h;
                    if (rule.NeedSquare)
                        cw = ch = Math.Max(w, h);

                    // sMin is the smallest scale that meets every minimum and sMax the largest
                    // that meets every maximum, both measured against the canvas, not the picture.
                    double sMin = 0, sMax = double.MaxValue;
                    if (rule.MinWidth > 0)
                        sMin = Math.Max(sMin, (double)rule.MinWidth / cw);
                    if (rule.MinHeight > 0)
                        sMin = Math.Max(sMin, (double)rule.MinHeight / ch);
                    if (rule.MaxWidth > 0)
                        sMax = Math.Min(sMax, (double)rule.MaxWidth / cw);
                    if (rule.MaxHeight > 0)
                        sMax = Math.Min(sMax, (double)rule.MaxHeight / ch);
                    // No scale satisfies both sides, e.g. a 1000x1000 canvas with MinWidth 800 and
                    // MaxHeight 500 gives sMin 0.8 and sMax 0.5.
                    if (sMin > sMax)
                        return null;
                    // Keeps scale 1 unless a minimum forces enlarging or a maximum forces
                    // shrinking. Example: 800x600 with NeedSquare and MaxWidth and MaxHeight 750
                    // gives an 800x800 canvas, sMax 0.9375 and s 0.9375.
                    double s = Math.Min(Math.Max(1.0, sMin), sMax);

                    // Clamp pulls rounding drift back inside the rule; the example gives a 750x750
                    // target.
                    int tw = Clamp((int)Math.Round(cw * s), rule.MinWidth, rule.MaxWidth);
                    int th = Clamp((int)Math.Round(ch * s), rule.MinHeight, rule.MaxHeight);
                    // The picture keeps its own aspect ratio inside the target: 800x600 scaled by
                    // 0.9375 gives 750x562 (Math.Round takes 562.5 to even), drawn at offset (0,
                    // 94).
                    int iw = Math.Min(tw, (int)Math.Round(w * s));
                    int ih = Math.Min(th, (int)Math.Round(h * s));

                    using (var bmp = new Bitmap(tw, th, PixelFormat.Format24bppRgb))
                    {
                        using (var g = Graphics.FromImage(bmp))
                        {
                            // White fills the padding that the square canvas or rounding leaves
                            // around the picture.
                            g.Clear(Color.White);
                            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            g.DrawImage(img, new Rectangle((tw - iw) / 2, (th - ih) / 2, iw, ih));
                        }
                        return Encode(bmp, rule.MaxCapacity);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A bound of 0 means no limit; the result is at least 1, so Bitmap never gets a zero size.
        /// </summary>
        static int Clamp(int v, int min, int max)
        {
            if (max > 0 && v > max)
                v = max;
            if (min > 0 && v < min)
                v = min;
            return Math.Max(v, 1);
        }

        /// <summary>
        /// 质量从90起每次降10, 直到不超过 maxCapacity; 到10仍超过则为空
        /// </summary>
        static byte[] Encode(Bitmap bmp, int maxCapacity)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            // Tries qualities 90, 80 and so on down to 10, nine encodings at most, and returns the
            // first that fits.
            for (long quality = 90; quality >= 10; quality -= 10)
            {
                using (var ms = new MemoryStream())
                using (var ps = new EncoderParameters(1))
                {
                    ps.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                    bmp.Save(ms, codec, ps);
                    // A maxCapacity of 0 or less accepts the first encoding, at quality 90.
                    if (maxCapacity <= 0 || ms.Length <= maxCapacity)
                        return ms.ToArray();
                }
            }
            return null;
        }
    }
}
