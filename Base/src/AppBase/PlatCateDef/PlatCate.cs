/*
 * A node of a category tree that knows its parent and derives its paths from its chain of
 * ancestors. The root has no parent and serves as the anchor: Staple stops one step below it.
 * Chain and both path strings are built from Staple down to this node.
 */
using System.Collections.Generic;
using System.Linq;

namespace AppBase.PlatCateDef
{
    /// <summary>
    /// 平台类目. 树的根 (PlatCateTree.Root) 只是容器, 其子类目为一级类目 (Staple).
    /// </summary>
    public class PlatCate
    {
        public string Id;
        public string Name;
        public List<PlatCate> Children = new List<PlatCate>();
        public PlatCate Parent { get; private set; }

        // 接口返回的临时信息, 不存档
        public int tmp_Leaf;
        public int tmp_Level;

        public bool IsLeaf => Children.Count == 0;

        public bool HasChild(string id)
        {
            // Compares Id only, exactly and case-sensitively.
            return Children.Exists(c => c.Id == id);
        }

        /// <summary>
        /// 加为子类目. 不从原父类目的 Children 中移除 (调用方可能正在遍历它)
        /// </summary>
        public void AddChild(PlatCate child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        /// <summary>
        /// 取得或新建此 ID 的子类目
        /// </summary>
        public PlatCate SetChild(string id, string name)
        {
            // An existing child is returned as it is, and name is ignored for it.
            var child = Children.Find(c => c.Id == id);
            if (child != null) return child;
            child = new PlatCate() { Id = id, Name = name };
            AddChild(child);
            return child;
        }

        /// <summary>
        /// 所属一级类目 (根之下的一层)
        /// </summary>
        public PlatCate Staple
        {
            get
            {
                var cate = this;
                // Stops when the parent is the root; a node with no parent, the root included, is
                // its own staple.
                while (cate.Parent != null && cate.Parent.Parent != null)
                    cate = cate.Parent;
                return cate;
            }
        }

        /// <summary>
        /// 一级类目 .. 本类目, 不含根; 每次一个新列表
        /// </summary>
        public List<PlatCate> Chain
        {
            get
            {
                var chain = new List<PlatCate>();
                var staple = Staple;
                for (var cate = this; cate != null; cate = cate.Parent)
                {
                    // Inserting at the front turns the upward walk into top-down order; the break
                    // keeps the root out.
                    chain.Insert(0, cate);
                    if (cate == staple) break;
                }
                return chain;
            }
        }

        /// <summary>
        /// 完整路径, 如 "服饰>女装>连衣裙"
        /// </summary>
        public string FullPath => string.Join(">", Chain.Select(c => c.Name));

        /// <summary>
        /// 简要路径: 上一级与本级, 如 "女装>连衣裙"
        /// </summary>
        public string BriefPath
        {
            get
            {
                var chain = Chain;
                // For a staple the chain has one entry, Skip(-1) skips nothing, and only its own
                // name is returned.
                return string.Join(">", chain.Skip(chain.Count - 2).Select(c => c.Name));
            }
        }
    }
}
