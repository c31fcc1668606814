// Stands in for UIWrapContentExtension, the helper beside the customised UIWrapContent: binds another row
// callback in place of the old one and runs it over the rows at once (src/MarketViewUI.cs redraws its counts).
public static class UIWrapContentExtension
{
    public static void ReInitDelegate(UIWrapContent wrap, UIWrapContent.OnInitializeItem callback)
    {
        wrap.onInitializeItem = callback;
        wrap.mFirstTime = true;
        wrap.WrapContent();
    }
}
