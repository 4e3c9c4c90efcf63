/*
 * Base for a network image: it keeps the source URL and the bytes fetched over HTTP, which
 * subclasses replace and release.
 */
using System;
using System.Threading.Tasks;
using Base.Http;

namespace AppBase.ImageExt
{
    /// <summary>
    /// 一张网络图片: 源地址与下载(或转换)后的数据
    /// </summary>
    public class RichNetImage
    {
        public string SrcUrl { get; private set; }

        /// <summary>
        /// 图片文件的字节; 转换后为JPEG. 释放后为空
        /// </summary>
        protected byte[] Data;

        protected bool HasData => Data != null && Data.Length > 0;

        public RichNetImage(string srcUrl)
        {
            SrcUrl = srcUrl;
        }

        /// <summary>
        /// 下载源图片; 取不到数据时返回 false
        /// </summary>
        public async Task<bool> Download()
        {
            byte[] bytes = await new LightHttp(SrcUrl).DoGetBytes();
            // On an empty or failed fetch the previous Data is kept.
            if (bytes == null || bytes.Length == 0)
                return false;
            Data = bytes;
            return true;
        }

        /// <summary>
        /// 图片数据的Base64; 没有数据时为空
        /// </summary>
        public Task<string> ToBase64()
        {
            // Encoding is done synchronously; the Task only wraps the result.
            return Task.FromResult(HasData ? Convert.ToBase64String(Data) : null);
        }

        /// <summary>
        /// 释放图片数据; 可重复调用
        /// </summary>
        public virtual void Release()
        {
            // SrcUrl is kept, so Download can fetch the bytes again.
            Data = null;
        }
    }
}
