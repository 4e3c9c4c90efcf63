/*
 * Result types for async operations and tasks: TResult carries a success flag and a message, and
 * TRetInfo<T> and TRetList<T> add a value. Each converts implicitly to bool, so a null or failed
 * result tests false. The implicit conversions from a string and from a value let a method return
 * either an error text or its result directly. The delegates describe async producers of these
 * types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Base
{
    #region 委托

    // 返回值在前
    public delegate TRet BAction<TRet>();
    public delegate TRet BAction<TRet, T1>(T1 a);
    public delegate TRet BAction<TRet, T1, T2>(T1 a, T2 b);

    public delegate void Action_S(string s);

    public delegate Task<TResult> FuncResult();
    public delegate Task<TRetInfo<T>> FuncRetInfo<T>();
    public delegate Task<TRetList<T>> FuncRetList<T>();

    #endregion

    /// <summary>
    /// 结果：成功时 Message 携带内容（签名、图片地址、规格ID），失败时为错误信息
    /// </summary>
    public class TResult
    {
        public bool Success { get; private set; }
        public string Message { get; private set; }

        protected TResult(bool success, string message)
        {
            Success = success;
            // Message is never null, so callers can read or concatenate it without a check.
            Message = message ?? string.Empty;
        }

        public static TResult Succeed(string message)
        {
            return new TResult(true, message);
        }

        public static TResult Error(string message)
        {
            return new TResult(false, message);
        }

        // null 视为失败
        public static implicit operator bool(TResult ret)
        {
            return !(ret is null) && ret.Success;
        }
    }

    /// <summary>
    /// 单值结果：从字符串转换为失败，从值转换为成功
    /// </summary>
    public class TRetInfo<T>
    {
        public bool Success { get; private set; }
        public string Message { get; private set; }
        public T Result { get; private set; }

        /// <summary>
        /// This constructor is public, unlike those of TResult and TRetList, so a result with both
        /// a value and a message, or a failure that carries a value, can be built directly.
        /// </summary>
        public TRetInfo(bool success, string message = null, T result = default(T))
        {
            Success = success;
            Message = message ?? string.Empty;
            Result = result;
        }

        // null 字符串也是失败，Message 存为 ""
        public static implicit operator TRetInfo<T>(string message)
        {
            return new TRetInfo<T>(false, message);
        }

        /// <summary>
        /// A successful conversion leaves Message as "", because the null passed here is normalized
        /// by the constructor.
        /// </summary>
        public static implicit operator TRetInfo<T>(T value)
        {
            return new TRetInfo<T>(true, null, value);
        }

        public static implicit operator bool(TRetInfo<T> ret)
        {
            return !(ret is null) && ret.Success;
        }
    }

    /// <summary>
    /// 列表结果：从字符串转换为失败，从列表转换为成功（null 列表为失败）
    /// </summary>
    public class TRetList<T>
    {
        public bool Success { get; private set; }
        public string Message { get; private set; }
        public List<T> Result { get; private set; }

        private TRetList(bool success, string message, List<T> result)
        {
            Success = success;
            Message = message ?? string.Empty;
            Result = result;
        }

        public static implicit operator TRetList<T>(string message)
        {
            return new TRetList<T>(false, message, null);
        }

        public static implicit operator TRetList<T>(List<T> list)
        {
            // A null list counts as a failure with a fixed message, not as a success with no
            // items; an empty list is a success.
            if (list == null)
                return new TRetList<T>(false, "返回值为空", null);
            return new TRetList<T>(true, null, list);
        }

        public static implicit operator bool(TRetList<T> ret)
        {
            return !(ret is null) && ret.Success;
        }
    }
}
