// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): palettes, the manager and the
// style values of controls. Style values are kept as plain properties; controls apply the cheap ones.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteMode { Global, ProfessionalSystem, ProfessionalOffice2003, Office2007Blue, Office2007Silver, Office2007Black, Office2010Blue, Office2010Silver, Office2010Black, SparkleBlue, Custom }
    public enum PaletteModeManager { ProfessionalSystem, ProfessionalOffice2003, Office2007Blue, Office2007Silver, Office2007Black, Office2010Blue, Office2010Silver, Office2010Black, SparkleBlue, Custom }
    public enum PaletteState { Normal, Disabled, Tracking, Pressed, CheckedNormal, CheckedTracking, CheckedPressed }
    public enum PaletteBackStyle { ControlClient, PanelClient, InputControlStandalone, InputControlRibbon }
    public enum PaletteContentStyle { LabelNormalControl, LabelNormalPanel, ButtonStandalone }
    public enum PaletteRelativeAlign { Inherit, Near, Center, Far }
    public enum PaletteTextTrim { Inherit, Hide, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum LabelStyle { NormalControl, NormalPanel, BoldControl, BoldPanel, TitleControl, TitlePanel }
    // HeaderLocation.Left is named by the callers beside the two header positions.
    public enum HeaderLocation { PrimaryHeader, SecondaryHeader, Left }

    /// <summary>The palette values the program reads back.</summary>
    public interface IPalette
    {
        Font GetContentShortTextFont(PaletteContentStyle style, PaletteState state);
        Color GetContentShortTextColor1(PaletteContentStyle style, PaletteState state);
        Color GetBackColor1(PaletteBackStyle style, PaletteState state);
        Color GetBackColor2(PaletteBackStyle style, PaletteState state);
    }

    /// <summary>A palette: keeps the imported palette XML and answers with the system look.</summary>
    public class KryptonPalette : Component, IPalette
    {
        private XmlDocument _document;

        public KryptonPalette() { }
        public KryptonPalette(IContainer container) { container.Add(this); }

        public PaletteMode BasePaletteMode { get; set; } = PaletteMode.Office2007Blue;

        public void Import(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            _document = doc;
        }

        public Font GetContentShortTextFont(PaletteContentStyle style, PaletteState state) { return SystemFonts.DefaultFont; }
        public Color GetContentShortTextColor1(PaletteContentStyle style, PaletteState state) { return SystemColors.ControlText; }
        public Color GetBackColor1(PaletteBackStyle style, PaletteState state) { return SystemColors.Control; }
        public Color GetBackColor2(PaletteBackStyle style, PaletteState state) { return SystemColors.ControlLight; }
    }

    /// <summary>The global palette holder.</summary>
    public class KryptonManager : Component
    {
        private static IPalette _current;
        private static readonly KryptonPalette _default = new KryptonPalette();
        private IPalette _palette;

        public KryptonManager(IContainer container) { container.Add(this); }

        public PaletteModeManager GlobalPaletteMode { get; set; } = PaletteModeManager.Office2007Blue;

        public IPalette GlobalPalette
        {
            get { return _palette; }
            set { _palette = value; _current = value; }
        }

        public static IPalette CurrentGlobalPalette { get { return _current ?? _default; } }
    }

    public class PaletteBack
    {
        private readonly Action _changed;
        private Color _color1 = Color.Empty, _color2 = Color.Empty;
        internal PaletteBack(Action changed) { _changed = changed; }
        public Color Color1 { get { return _color1; } set { _color1 = value; _changed?.Invoke(); } }
        public Color Color2 { get { return _color2; } set { _color2 = value; _changed?.Invoke(); } }
        public Color GetBackColor1(PaletteState state) { return _color1.IsEmpty ? SystemColors.Control : _color1; }
        public Color GetBackColor2(PaletteState state) { return _color2.IsEmpty ? GetBackColor1(state) : _color2; }
    }

    public class PaletteBorder
    {
        public Color Color1 { get; set; } = Color.Empty;
        public Color Color2 { get; set; } = Color.Empty;
    }

    public class PaletteContentText
    {
        private readonly Action _changed;
        private Color _color1 = Color.Empty;
        private Font _font;
        private PaletteRelativeAlign _textH, _textV;
        private PaletteTextTrim _trim;
        internal PaletteContentText(Action changed) { _changed = changed; }
        public Color Color1 { get { return _color1; } set { _color1 = value; _changed?.Invoke(); } }
        public Font Font { get { return _font; } set { _font = value; _changed?.Invoke(); } }
        public PaletteRelativeAlign TextH { get { return _textH; } set { _textH = value; _changed?.Invoke(); } }
        public PaletteRelativeAlign TextV { get { return _textV; } set { _textV = value; _changed?.Invoke(); } }
        public PaletteTextTrim Trim { get { return _trim; } set { _trim = value; _changed?.Invoke(); } }
    }

    public class PaletteContentImage
    {
        private readonly Action _changed;
        private PaletteRelativeAlign _imageH, _imageV;
        internal PaletteContentImage(Action changed) { _changed = changed; }
        public PaletteRelativeAlign ImageH { get { return _imageH; } set { _imageH = value; _changed?.Invoke(); } }
        public PaletteRelativeAlign ImageV { get { return _imageV; } set { _imageV = value; _changed?.Invoke(); } }
    }

    public class PaletteContent
    {
        internal PaletteContent(Action changed)
        {
            ShortText = new PaletteContentText(changed);
            Image = new PaletteContentImage(changed);
        }
        public PaletteContentText ShortText { get; }
        public PaletteContentImage Image { get; }
    }

    /// <summary>The style values of one state of a control (StateCommon, StateNormal, ...).</summary>
    public class PaletteStyle
    {
        internal PaletteStyle(Action changed)
        {
            Back = new PaletteBack(changed);
            Content = new PaletteContent(changed);
        }
        public PaletteBack Back { get; }
        public PaletteBack PaletteBack { get { return Back; } }
        public PaletteBorder Border { get; } = new PaletteBorder();
        public PaletteContent Content { get; }
        public PaletteContentText ShortText { get { return Content.ShortText; } }
    }

    internal static class StyleHelper
    {
        internal static ContentAlignment Align(PaletteRelativeAlign h, PaletteRelativeAlign v, ContentAlignment current)
        {
            int col = h == PaletteRelativeAlign.Near ? 0 : h == PaletteRelativeAlign.Center ? 1 : h == PaletteRelativeAlign.Far ? 2 : -1;
            int row = v == PaletteRelativeAlign.Near ? 0 : v == PaletteRelativeAlign.Center ? 1 : v == PaletteRelativeAlign.Far ? 2 : -1;
            int bits = (int)current;
            int curCol = 0, curRow = 0;
            for (int i = 0; i < 12; i++)
                if ((bits & (1 << i)) != 0) { curRow = i / 4; curCol = i % 4; }
            if (col < 0) col = curCol;
            if (row < 0) row = curRow;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }
}
