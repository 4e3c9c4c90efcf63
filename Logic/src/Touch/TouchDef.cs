/*
 * Runs one of two async delegates, an API call or an Mms call, selected by an ETouchMode. Three
 * overloads with the same switch cover delegates returning TResult, TRetInfo<T> and TRetList<T>.
 * The mode argument is reassigned to ApiOnly on entry, so the switch sees ApiOnly.
 */
using Base;
using Logic.Common;
using System;
using System.Threading.Tasks;

namespace Logic.Touch
{
    public static class TouchDef
    {
        #region Task

        /// <summary>
        /// This overload serves calls that return no payload, such as SetSkuOption, UploadImage and
        /// AddItem.
        /// </summary>
        public static async Task<TResult> DoTouch(ETouchMode mode, FuncResult methodApi, FuncResult methodMms)
        {
            mode = ETouchMode.ApiOnly;
            switch (mode)
            {
                case ETouchMode.MmsOnly: return await methodMms();
                case ETouchMode.ApiOnly: return await methodApi();
                // In the two "First" cases, the first delegate's result is tested through its
                // conversion to bool. The second delegate runs only when that test is false, and
                // its result is returned even if it also failed.
                case ETouchMode.MmsFirst:
                    {
                        var ret = await methodMms();
                        if (ret) return ret;
                        return await methodApi();
                    }
                case ETouchMode.ApiFirst:
                    {
                        var ret = await methodApi();
                        if (ret) return ret;
                        return await methodMms();
                    }
                default: return null;
            }
        }

        /// <summary>
        /// This is the same switch for delegates returning TRetInfo&lt;T&gt;, with T inferred from
        /// the FuncRetInfo&lt;T&gt; arguments.
        /// </summary>
        public static async Task<TRetInfo<T>> DoTouch<T>(ETouchMode mode, FuncRetInfo<T> methodApi, FuncRetInfo<T> methodMms)
        {
            mode = ETouchMode.ApiOnly;
            switch (mode)
            {
                case ETouchMode.MmsOnly: return await methodMms();
                case ETouchMode.ApiOnly: return await methodApi();
                case ETouchMode.MmsFirst:
                    {
                        var ret = await methodMms();
                        if (ret) return ret;
                        return await methodApi();
                    }
                case ETouchMode.ApiFirst:
                    {
                        var ret = await methodApi();
                        if (ret) return ret;
                        return await methodMms();
                    }
                default: return null;
            }
        }

        /// <summary>
        /// This overload is used by the list queries in TouchItem, where T is inferred from
        /// FuncRetList&lt;T&gt;, for example PropTemplate for the property-tree queries.
        /// </summary>
        public static async Task<TRetList<T>> DoTouch<T>(ETouchMode mode, FuncRetList<T> methodApi, FuncRetList<T> methodMms)
        {
            mode = ETouchMode.ApiOnly;
            switch (mode)
            {
                case ETouchMode.MmsOnly: return await methodMms();
                case ETouchMode.ApiOnly: return await methodApi();
                case ETouchMode.MmsFirst:
                    {
                        var ret = await methodMms();
                        if (ret) return ret;
                        return await methodApi();
                    }
                case ETouchMode.ApiFirst:
                    {
                        var ret = await methodApi();
                        if (ret) return ret;
                        return await methodMms();
                    }
                default: return null;
            }
        }

        #endregion
    }
}
