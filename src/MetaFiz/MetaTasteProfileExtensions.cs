/*
 * Gives a taste profile's style name, or "None" when its styleId matches no style.
 */
namespace MetaFiz
{
    public static class MetaTasteProfileExtensions
    {
        public static string GetStyleName(this MetaTasteProfile t)
        {
            return MetaStyleManager.Instance.Get(t.styleId) == null ? "None" : MetaStyleManager.Instance.Get(t.styleId).Name;
        } 
    }
}
