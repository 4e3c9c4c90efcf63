namespace AppBase.CefExt
{
    /// <summary>
    /// 注入网页的 js 片段
    /// </summary>
    public static class JsExt
    {
        public static class JsCommon
        {
            /// <summary>
            /// custom_rand_float(min, max): [min, max) 内的随机数
            /// </summary>
            public const string rand_num_js = @"
function custom_rand_float(min, max)
{
	return min + Math.random() * (max - min);
}
";

            /// <summary>
            /// hack_react_modify(element, value): 给 React 管理的输入框赋值,
            /// 经原生 setter 赋值再派发 input 事件, React 才会同步其状态
            /// </summary>
            public const string hack_react_modify_js = @"
function hack_react_modify(element, value)
{
	if (null == element) return;
	var proto = element.tagName == 'TEXTAREA' ? window.HTMLTextAreaElement.prototype : window.HTMLInputElement.prototype;
	var setter = Object.getOwnPropertyDescriptor(proto, 'value').set;
	setter.call(element, value);
	element.dispatchEvent(new Event('input', { bubbles: true }));
}
";
        }
    }
}
