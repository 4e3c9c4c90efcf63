// Replacement of an outside library (the XPander controls), written from its callers
// (KItemUpload.Designer.cs and KStyleThree). Only what they use is here.
namespace BSE.Windows.Forms
{
    public enum PanelStyle
    {
        Default,
    }

    public enum CaptionStyle
    {
        Normal,
        Flat,
    }
}
