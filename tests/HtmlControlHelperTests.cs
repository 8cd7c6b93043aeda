/*
 * Checks the markup of the disableable drop-down helpers by rendering through Program.CreateHelper
 * and matching the HTML string. The expected output is an outer span carrying the id and size, a
 * select whose id is prefixed ddl_, an overlay span named span_Hider, and a script whose disable
 * and enable functions move that overlay's z-index above or below the select.
 */
using System.Web.Mvc;
using MvcUtilities.Example;
using MvcUtilities.HtmlHelpers;
using Xunit;

namespace MvcUtilities.Tests
{
    public class HtmlControlHelperTests
    {
        /// <summary>
        /// Shared by several tests; in the assertions the option label comes first, with an empty
        /// value, before these three items.
        /// </summary>
        private static readonly SelectList Items = new SelectList(new[] { "Red", "Green", "Blue" });

        [Fact]
        public void DropDownListWrapsSelectOverlayAndScript()
        {
            var html = Program.CreateHelper(new Shirt()).DisableableDropDownList("Color", Items, "Pick", new { id = "colorBox", style = "width:180px;height:24px;" }).ToHtmlString();

            Assert.StartsWith("<span id='colorBox' style='position:relative;background-color: #fff; width:180px;height:24px;'><select id=\"ddl_colorBox\" name=\"Color\"", html);
            Assert.Matches(@"<option value="""">Pick</option>\s*<option>Red</option>\s*<option>Green</option>\s*<option>Blue</option>\s*</select>", html);
            Assert.Contains("<span id='span_Hider' style='position: absolute;left:0;z-index:-1;", html);
        }

        [Fact]
        public void DropDownListForSelectsTheModelsValue()
        {
            var html = Program.CreateHelper(new Shirt { Size = "M" }).DisableableDropDownListFor(m => m.Size, new SelectList(new[] { "S", "M", "L" }), "Pick", new { }).ToHtmlString();

            // With no id attribute the outer id falls back to the property name, and with no style
            // the size defaults to 250px by 30px.
            Assert.StartsWith("<span id='Size' style='position:relative;background-color: #fff; width:250px;height:30px;'><select id=\"ddl_Size\" name=\"Size\">", html);
            Assert.Matches(@"<option>S</option>\s*<option selected=""selected"">M</option>\s*<option>L</option>", html);
        }

        [Fact]
        public void ScriptRaisesOverlayOnDisableAndLowersItOnEnable()
        {
            var html = Program.CreateHelper(new Shirt()).DisableableDropDownList("Color", Items, "Pick", new { }).ToHtmlString();

            // The overlay starts at z-index -1, behind the select, so raising it to 1 puts it over
            // the select while disabled.
            Assert.Matches(@"disableDropDownList: function \(\) {\s*var \$ddl = \$\(this\);\s*\$ddl.find\('#span_Hider'\).css\('z-index', '1'\);", html);
            Assert.Matches(@"enableDropDownList: function \(\) {\s*var \$ddl = \$\(this\);\s*\$ddl.find\('#span_Hider'\).css\('z-index', '-1'\);", html);
        }

        /// <summary>
        /// Width and height are found in either order within the style; a style lacking them, or
        /// null attributes, falls back to 250px by 30px.
        /// </summary>
        [Theory]
        [InlineData("width:180px;height:24px", "180px", "24px")]
        [InlineData("height:22px;width:150px", "150px", "22px")]
        [InlineData("color:red;", "250px", "30px")]
        [InlineData(null, "250px", "30px")]
        public void SizeIsReadFromStyleElseDefaults(string style, string width, string height)
        {
            // A null style stands for null htmlAttributes: no attributes at all.
            var html = Program.CreateHelper(new Shirt()).DisableableDropDownList("Color", Items, "Pick", style == null ? null : new { style }).ToHtmlString();

            var size = "width:" + width + ";height:" + height + ";'";
            Assert.StartsWith("<span id='Color' style='position:relative;background-color: #fff; " + size + "><select id=\"ddl_Color\"", html);
            // The overlay span ends its style with the same size string, so it matches the outer
            // span's dimensions.
            Assert.Contains("background-color: #fff;" + size + "></span>", html);
        }
    }
}
