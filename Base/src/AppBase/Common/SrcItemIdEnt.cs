using System.Text;

namespace AppBase.Common
{
    /// <summary>
    /// 来源商品编码: 平台与商品 ID 编入外部商品编号, 以便追溯来源
    /// </summary>
    public static class SrcItemIdEnt
    {
        /// <summary>
        /// 平台字母 + 商品 ID (每位数字按位置错位), 如 Ali1688 的 "123" -> "A802"
        /// </summary>
        public static string Encrypt_NorveNor_ID(EPlat plat, string itemId)
        {
            var sb = new StringBuilder();
            sb.Append("PTMADL"[(int)plat]);
            itemId = itemId ?? string.Empty;
            for (int i = 0; i < itemId.Length; ++i)
            {
                char c = itemId[i];
                sb.Append(c >= '0' && c <= '9' ? (char)('0' + (c - '0' + 7 + i) % 10) : c);
            }
            return sb.ToString();
        }
    }
}
