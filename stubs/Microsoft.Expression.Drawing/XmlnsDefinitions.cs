// Stand-in for Microsoft.Expression.Drawing (Blend SDK, not served by any registry): maps the drawing XAML
// namespace to the Arc shape.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]
