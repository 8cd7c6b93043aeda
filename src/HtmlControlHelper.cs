using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Reflection;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace MvcUtilities.HtmlHelpers
{
    public static class HtmlControlHelper
    {
        public static IHtmlString DisableableDropDownList(this HtmlHelper helper, string name, IEnumerable<SelectListItem> selectList, string optionLabel, object htmlAttributes)
        {
            var generator =
                Funcify<Dictionary<string, object>, string>
                (x =>
                    SelectExtensions.DropDownList(helper, name, selectList, optionLabel, x).ToHtmlString()
                );

            return DropDownList(name, htmlAttributes, generator);
        }

        public static IHtmlString DisableableDropDownListFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression, IEnumerable<SelectListItem> selectList, string optionLabel, object htmlAttributes)
        {
            var generator =
                Funcify<Dictionary<string, object>, string>
                (x =>
                    SelectExtensions.DropDownListFor(helper, expression, selectList, optionLabel, x).ToHtmlString()
                );

            // Only a plain member access such as m => m.Name works here; any other expression body
            // fails the cast.
            var name = ((MemberExpression)expression.Body).Member.Name;

            return DropDownList(name, htmlAttributes, generator);
        }

        private static IHtmlString DropDownList(string name, object htmlAttributes, Func<Dictionary<string, object>, string> generator)
        {
            var sb = new StringBuilder();

            string width = "250px";
            string height = "30px";

            string currentId = name;
            var attributes = new Dictionary<string, object>();
            // htmlAttributes may be null for no attributes; its public properties are read as attribute names.
            foreach (PropertyInfo pi in (htmlAttributes ?? new object()).GetType().GetProperties())
            {
                // As in the standard helpers, an underscore in a property name stands for a hyphen (data_role gives data-role).
                string paraName = pi.Name.Replace('_', '-');
                object paraValue = pi.GetValue(htmlAttributes, null);

                if (paraName == "id")
                {
                    // A supplied id names the outer wrapper span, not the select; it is skipped
                    // here so the select gets "ddl_" plus it below without a duplicate key.
                    currentId = paraValue.ToString();
                    continue;
                }
                else if (paraName == "style")
                {
                    string styleString = paraValue.ToString();
                    // Prefixed declarations such as min-width or max-height are dropped so they are not read as the size.
                    styleString = Regex.Replace(styleString, @"[\w-]+-(width|height):[^;]*", "");
                    if (styleString.Contains("width:"))
                    {
                        // The value starts right after "width:" (6 characters) and runs to the
                        // next ';', so "width:180px;" gives "180px"; a width with no closing ';'
                        // runs to the end of the style.
                        int index = styleString.IndexOf("width:") + 6;
                        width = styleString.Substring(index).Split(';')[0];
                    }
                    if (styleString.Contains("height:"))
                    {
                        // Same rule for height: "height:" is 7 characters, and the value needs a
                        // closing ';' only when more declarations follow.
                        int index = styleString.IndexOf("height:") + 7;
                        height = styleString.Substring(index).Split(';')[0];
                    }
                }

                attributes.Add(paraName, paraValue);
            }

            attributes.Add("id", "ddl_" + currentId);

            sb.AppendLine(generator(attributes));

            // The overlay starts at z-index -1, behind the list, so clicks reach the select;
            // disableDropDownList raises it to 1 to cover and block it.
            string overlayHtml = "<span id='span_Hider' style='position: absolute;left:0;z-index:-1;opacity:0.4;filter: alpha(opacity = 50); background-color: #fff;width:" + width + ";height:" + height + ";'></span>";
            sb.AppendLine(overlayHtml);

            // The wrapper is position:relative so the absolutely placed overlay sits at its left
            // edge with the same width and height.
            string customDropDownList = "<span id='" + currentId + "' style='position:relative;background-color: #fff; width:" + width + ";height:" + height + ";'>" + sb.ToString() + "</span>";
            customDropDownList +=
            @"
                <script type='text/javascript'>
                    $(document).ready(function () {
                        $.fn.extend({
                            disableDropDownList: function () {
                                var $ddl = $(this);

                                $ddl.find('#span_Hider').css('z-index', '1');
                            },
                            enableDropDownList: function () {
                                var $ddl = $(this);

                                $ddl.find('#span_Hider').css('z-index', '-1');
                            }
                        });
                    });
                </script>";

            return new HtmlString(customDropDownList);
        }

        /// <summary>
        /// Lets a lambda be stored in var by fixing its delegate type.
        /// </summary>
        public static Func<T, TResult> Funcify<T, TResult>(Func<T, TResult> f)
        {
            return f;
        }
    }
}
