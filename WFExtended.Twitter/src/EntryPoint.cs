namespace WFExtended.Twitter
{
    /// <summary>
    /// Anchors the toolbox bitmaps: each ToolboxBitmap names this type, so its resources are found
    /// under the WFExtended.Twitter namespace. Holds no state or behavior.
    /// </summary>
    class EntryPoint
    {
        public EntryPoint() { }
    }
}
