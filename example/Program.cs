/*
 * Builds an HtmlHelper for a model outside any running MVC host and prints the markup of two
 * disableable drop-down lists to the console. CreateHelper puts one ViewDataDictionary into both
 * the ViewContext and the container, so the helper sees the same model either way; Main and the
 * tests both call it first.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using MvcUtilities.HtmlHelpers;

namespace MvcUtilities.Example
{
    public class Shirt
    {
        public string Size { get; set; }
    }

    public class ViewDataContainer : IViewDataContainer
    {
        public ViewDataDictionary ViewData { get; set; }
    }

    public static class Program
    {
        /// <summary>
        /// Does the MVC host's part: the HtmlHelper that a view over this model gets.
        /// </summary>
        public static HtmlHelper<TModel> CreateHelper<TModel>(TModel model)
        {
            var viewData = new ViewDataDictionary<TModel>(model);
            var request = new HttpRequest("", "http://localhost/", "");
            var viewContext = new ViewContext
            {
                HttpContext = new HttpContextWrapper(new HttpContext(request, new HttpResponse(TextWriter.Null))),
                ViewData = viewData,
                Writer = TextWriter.Null
            };
            // The container shares the context's viewData, so a lambda such as m => m.Size reads
            // the model passed in here.
            return new HtmlHelper<TModel>(viewContext, new ViewDataContainer { ViewData = viewData });
        }

        public static void Main()
        {
            var html = CreateHelper(new Shirt { Size = "M" });

            var colors = new SelectList(new[] { "Red", "Green", "Blue" });
            Console.WriteLine(html.DisableableDropDownList("Color", colors, "Pick a color", new { id = "colorBox", style = "width:180px;height:24px;" }));

            var sizes = new SelectList(new[] { "S", "M", "L" });
            // The expression form takes its name and id from the property, and since Size is "M"
            // that option comes out selected; empty attributes give the default 250px by 30px
            // size.
            Console.WriteLine(html.DisableableDropDownListFor(m => m.Size, sizes, "Pick a size", new { }));
        }
    }
}
