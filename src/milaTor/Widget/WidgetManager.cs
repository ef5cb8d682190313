namespace milaTor.Widget
{
    public enum WidgetName
    {
        GarageUnlockAnimPanel
    }

    /// <summary>
    /// Opens widgets by name. A widget is the UITween group whose tweenName is the widget's name.
    /// </summary>
    public class WidgetManager
    {
        public static readonly WidgetManager Instance = new WidgetManager();

        public void Push(WidgetName widgetName)
        {
            UITween.ShowTween(widgetName.ToString());
        }
    }
}
