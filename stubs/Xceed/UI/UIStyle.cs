// Stands in for the Xceed UI library's UIStyle (a small replacement written from 007's calls): 007
// only sets a grid's style from a number, which the stand-in keeps and does not draw differently.
namespace Xceed.UI
{
    public enum UIStyle { }
}
