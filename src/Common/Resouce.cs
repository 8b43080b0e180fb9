/*
 * Holds the localized display strings of the settings tool, each fetched from LocalizationManager
 * and kept in a static readonly field. Every field passes its own name through nameof as the
 * lookup key, so the field name and the resource key are one and the same. The fields are grouped
 * by screen area: connection, tabs and units, copies, register marks, codes, material, buttons,
 * enum labels and validation messages.
 */
using OptiScoutSettingTool.Translate;

namespace OptiScoutSettingTool.Common
{
    /// <summary>
    /// Static readonly fields are set by the type initializer, which runs no later than the first
    /// read of any field here, so each string is resolved once per process and a language switch
    /// made after that does not change values already stored. Renaming a field renames its resource
    /// key too, so the matching translation entry has to be renamed along with it.
    /// </summary>
    internal class Resouce
    {
        /// <summary>
        /// All these calls run during type initialization, so an exception thrown by one lookup
        /// surfaces as a TypeInitializationException on the first use of the class, not at the line
        /// that reads the field.
        /// </summary>
        public static readonly string ConnectTest = LocalizationManager.GetString(nameof(ConnectTest));
        public static readonly string ErrMaterialServerConnect = LocalizationManager.GetString(nameof(ErrMaterialServerConnect));
        public static readonly string ErrMaterialInfoNothing = LocalizationManager.GetString(nameof(ErrMaterialInfoNothing));

        public static readonly string IPAddress = LocalizationManager.GetString(nameof(IPAddress));
        public static readonly string MaterialServerSetting = LocalizationManager.GetString(nameof(MaterialServerSetting));
        public static readonly string Port = LocalizationManager.GetString(nameof(Port));
        public static readonly string Ref = LocalizationManager.GetString(nameof(Ref));
        public static readonly string SettingDirOutput = LocalizationManager.GetString(nameof(SettingDirOutput));
        /// <summary>
        /// The two tab captions pair with the two SettingTAB members, OutputSetting and Preference,
        /// though the keys are spelled differently from the enum names.
        /// </summary>
        public static readonly string TabOutputSetting = LocalizationManager.GetString(nameof(TabOutputSetting));
        public static readonly string TabPreferenceSetting = LocalizationManager.GetString(nameof(TabPreferenceSetting));
        public static readonly string UnitSetting = LocalizationManager.GetString(nameof(UnitSetting));

        public static readonly string CopySetting = LocalizationManager.GetString(nameof(CopySetting));
        public static readonly string CopyNum = LocalizationManager.GetString(nameof(CopyNum));
        public static readonly string CopySpace = LocalizationManager.GetString(nameof(CopySpace));

        public static readonly string RegisterMarkSetting = LocalizationManager.GetString(nameof(RegisterMarkSetting));
        public static readonly string RegisterMark = LocalizationManager.GetString(nameof(RegisterMark));
        public static readonly string RegisterMarkDiameter = LocalizationManager.GetString(nameof(RegisterMarkDiameter));
        public static readonly string RegisterMarkSize = LocalizationManager.GetString(nameof(RegisterMarkSize));
        public static readonly string RegisterMarkWidth = LocalizationManager.GetString(nameof(RegisterMarkWidth));
        public static readonly string RegisterMarkOffset = LocalizationManager.GetString(nameof(RegisterMarkOffset));
        public static readonly string Color = LocalizationManager.GetString(nameof(Color));
        public static readonly string Setting = LocalizationManager.GetString(nameof(Setting));
        public static readonly string FillAroundType = LocalizationManager.GetString(nameof(FillAroundType));
        public static readonly string RegisterMarkAddTerm = LocalizationManager.GetString(nameof(RegisterMarkAddTerm));
        /// <summary>
        /// This field shares its name with the RegisterMarkSplitDir enum; inside this class nameof
        /// resolves to the field, and the key is "RegisterMarkSplitDir" either way.
        /// </summary>
        public static readonly string RegisterMarkSplitDir = LocalizationManager.GetString(nameof(RegisterMarkSplitDir));
        public static readonly string RegisterMarkSplitNum = LocalizationManager.GetString(nameof(RegisterMarkSplitNum));

        public static readonly string CodeSetting = LocalizationManager.GetString(nameof(CodeSetting));
        /// <summary>
        /// Same name clash as RegisterMarkSplitDir: the field hides the CodeType enum within this
        /// class, and the key is simply "CodeType".
        /// </summary>
        public static readonly string CodeType = LocalizationManager.GetString(nameof(CodeType));
        public static readonly string CodeSize = LocalizationManager.GetString(nameof(CodeSize));
        public static readonly string TextPrint = LocalizationManager.GetString(nameof(TextPrint));

        public static readonly string PrintPosition = LocalizationManager.GetString(nameof(PrintPosition));

        public static readonly string MaterialSetting = LocalizationManager.GetString(nameof(MaterialSetting));
        public static readonly string MaterialGetDate = LocalizationManager.GetString(nameof(MaterialGetDate));
        public static readonly string AcquisitionDate = LocalizationManager.GetString(nameof(AcquisitionDate));
        public static readonly string MaterialMedia = LocalizationManager.GetString(nameof(MaterialMedia));
        public static readonly string MaterialThick = LocalizationManager.GetString(nameof(MaterialThick));

        public static readonly string CuttingConditionSettings = LocalizationManager.GetString(nameof(CuttingConditionSettings));

        public static readonly string CodeOffset = LocalizationManager.GetString(nameof(CodeOffset));
        public static readonly string CodeOffsetRegisterMark = LocalizationManager.GetString(nameof(CodeOffsetRegisterMark));
        public static readonly string CodeOffsetPrintData = LocalizationManager.GetString(nameof(CodeOffsetPrintData));

        public static readonly string ButtonCancel = LocalizationManager.GetString(nameof(ButtonCancel));
        public static readonly string ButtonOK = LocalizationManager.GetString(nameof(ButtonOK));

        /// <summary>
        /// The suffixes match all six RegisterMarkShape member names, listed in a different order;
        /// nothing here ties a label to its enum value, so the pairing is by name only.
        /// </summary>
        public static readonly string RegisterMarkShapeNone = LocalizationManager.GetString(nameof(RegisterMarkShapeNone));
        public static readonly string RegisterMarkShapeCircle = LocalizationManager.GetString(nameof(RegisterMarkShapeCircle));
        public static readonly string RegisterMarkShapeSquare = LocalizationManager.GetString(nameof(RegisterMarkShapeSquare));
        public static readonly string RegisterMarkShapeOutside = LocalizationManager.GetString(nameof(RegisterMarkShapeOutside));
        public static readonly string RegisterMarkShapeInside = LocalizationManager.GetString(nameof(RegisterMarkShapeInside));
        public static readonly string RegisterMarkShapeNoMargin = LocalizationManager.GetString(nameof(RegisterMarkShapeNoMargin));

        /// <summary>
        /// The suffixes Black, Red, White and RGB match the four ColorType members one to one.
        /// </summary>
        public static readonly string ColorNameBlack = LocalizationManager.GetString(nameof(ColorNameBlack));
        public static readonly string ColorNameRed = LocalizationManager.GetString(nameof(ColorNameRed));
        public static readonly string ColorNameWhite = LocalizationManager.GetString(nameof(ColorNameWhite));
        public static readonly string ColorNameRGB = LocalizationManager.GetString(nameof(ColorNameRGB));

        /// <summary>
        /// One label per RegisterMarkFillAroundType member, with the same suffixes as the member
        /// names.
        /// </summary>
        public static readonly string FillAroundTypeNone = LocalizationManager.GetString(nameof(FillAroundTypeNone));
        public static readonly string FillAroundTypeSquare = LocalizationManager.GetString(nameof(FillAroundTypeSquare));
        public static readonly string FillAroundTypeCircle = LocalizationManager.GetString(nameof(FillAroundTypeCircle));

        /// <summary>
        /// The key ending in Virtical keeps the enum member's spelling; since the key comes from
        /// the field name, changing that spelling also changes which translation entry is read.
        /// </summary>
        public static readonly string RegisterMarkSplitDirNone = LocalizationManager.GetString(nameof(RegisterMarkSplitDirNone));
        public static readonly string RegisterMarkSplitDirVirtical = LocalizationManager.GetString(nameof(RegisterMarkSplitDirVirtical));
        public static readonly string RegisterMarkSplitDirHorizontal = LocalizationManager.GetString(nameof(RegisterMarkSplitDirHorizontal));

        /// <summary>
        /// One label per CodeType member, but the key ends in Qr while the enum member is QRcode,
        /// so this key cannot be built by appending the enum name.
        /// </summary>
        public static readonly string CodeTypeQr = LocalizationManager.GetString(nameof(CodeTypeQr));
        public static readonly string CodeTypeBarcode = LocalizationManager.GetString(nameof(CodeTypeBarcode));
        public static readonly string CodeTypeNone = LocalizationManager.GetString(nameof(CodeTypeNone));

        public static readonly string SpotColor = LocalizationManager.GetString(nameof(SpotColor));
        public static readonly string Method = LocalizationManager.GetString(nameof(Method));

        public static readonly string CutInfoNoMethod = LocalizationManager.GetString(nameof(CutInfoNoMethod));
        public static readonly string ErrRGBSetting1 = LocalizationManager.GetString(nameof(ErrRGBSetting1));

        /// <summary>
        /// Four separate validation messages share the ErrCheck_ prefix; the underscore is part of
        /// each key and must appear the same way in the translation data.
        /// </summary>
        public static readonly string ErrCheck_NoSelectedErr = LocalizationManager.GetString(nameof(ErrCheck_NoSelectedErr));
        public static readonly string ErrCheck_RangeErr = LocalizationManager.GetString(nameof(ErrCheck_RangeErr));
        public static readonly string ErrCheck_NoInputErr = LocalizationManager.GetString(nameof(ErrCheck_NoInputErr));
        public static readonly string ErrCheck_NoCheckErr = LocalizationManager.GetString(nameof(ErrCheck_NoCheckErr));
        public static readonly string ErrRGBSetting2 = LocalizationManager.GetString(nameof(ErrRGBSetting2));

        public static readonly string ErrCutCondJsonSave = LocalizationManager.GetString(nameof(ErrCutCondJsonSave));
    }
}
