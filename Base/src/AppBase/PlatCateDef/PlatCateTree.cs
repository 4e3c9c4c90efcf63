/*
 * Holds categories under a root that has no id and finds one by id with a recursive search.
 */
namespace AppBase.PlatCateDef
{
    /// <summary>
    /// 类目树
    /// </summary>
    public class PlatCateTree
    {
        public PlatCate Root { get; } = new PlatCate() { Name = "全部类目" };

        /// <summary>
        /// 按 ID 查找 (不含根); 无此类目或 id 为空时为 null
        /// </summary>
        public PlatCate GetCate(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            return Find(Root, id);
        }

        static PlatCate Find(PlatCate parent, string id)
        {
            // Depth-first: each child is checked, then its whole subtree, before the next sibling,
            // so with duplicate ids the first in that order wins.
            foreach (var child in parent.Children)
            {
                if (child.Id == id) return child;
                var found = Find(child, id);
                if (found != null) return found;
            }
            return null;
        }
    }
}
