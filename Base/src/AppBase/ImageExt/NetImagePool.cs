/*
 * Caches one image object per exact source URL, so every product that references the same URL
 * shares that object and its downloaded data. All dictionary access happens under a lock on the
 * dictionary itself.
 */
using System;
using System.Collections.Generic;

namespace AppBase.ImageExt
{
    /// <summary>
    /// 网络图片池: 同一源地址只有一个图片对象
    /// </summary>
    public class NetImagePool
    {
        readonly Dictionary<string, RichNetImage> Images = new Dictionary<string, RichNetImage>();

        protected RichNetImage GetOrCreate(string url, Func<string, RichNetImage> create)
        {
            lock (Images)
            {
                RichNetImage image;
                if (!Images.TryGetValue(url, out image))
                {
                    // The factory runs inside the lock, so concurrent callers for one URL still
                    // get a single object.
                    image = create(url);
                    Images[url] = image;
                }
                return image;
            }
        }

        /// <summary>
        /// 释放所有图片并清空池
        /// </summary>
        public void UnloadAll()
        {
            lock (Images)
            {
                foreach (var image in Images.Values)
                    image.Release();
                // Released objects still held by products keep their addresses but lose their
                // data; later requests create new objects.
                Images.Clear();
            }
        }
    }

    /// <summary>
    /// 商品图片池
    /// </summary>
    public class ItemImagePool : NetImagePool
    {
        internal ItemImage GetImage(string url)
        {
            // Every entry added through GetImage comes from the ItemImage factory, which is what
            // makes this cast hold.
            return (ItemImage)GetOrCreate(url, u => new ItemImage(u));
        }
    }
}
