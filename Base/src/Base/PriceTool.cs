/*
 * Price arithmetic in yuan: each operation is done in double and rounded to two decimals, with
 * midpoints away from zero, and ToFen converts to whole fen through decimal.
 */
using System;

namespace Base
{
    /// <summary>
    /// 价格计算（元，保留两位小数）
    /// </summary>
    public static class PriceTool
    {
        static readonly Random random = new Random();

        static float Round(double yuan)
        {
            return (float)Math.Round(yuan, 2, MidpointRounding.AwayFromZero);
        }

        public static float PriceAdd(float price, float add)
        {
            return Round((double)price + add);
        }

        public static float PriceMulti(float price, float factor)
        {
            return Round((double)price * factor);
        }

        // 加上 [min, max] 之间的随机值
        public static float PriceAddRand(float price, float min, float max)
        {
            double r;
            lock (random)
                r = random.NextDouble();
            // NextDouble is in [0,1), so the added amount lies in [min, max); e.g. price 10, min
            // 1, max 3, r 0.5 gives 12.
            return Round((double)price + min + (max - min) * r);
        }

        // 元转分，四舍五入
        public static long ToFen(float yuan)
        {
            // The float goes through decimal, which keeps about seven significant digits; e.g.
            // 12.345f becomes 12.345, times 100 is 1234.5, rounded to 1235.
            return (long)Math.Round((decimal)yuan * 100m, MidpointRounding.AwayFromZero);
        }
    }
}
