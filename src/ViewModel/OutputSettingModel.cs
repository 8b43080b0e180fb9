/*
 * View model for the output settings screen. It holds fixed choice lists for the pickers,
 * visibility flags copied from the app function conditions, and string fields for the numeric
 * inputs, expressed in the user's preferred unit. The constructor seeds these from cut condition
 * data in millimetres, or from built-in defaults, converts them to inch when the preference says
 * so, and then validates every property. Most fields become source-generated observable
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Graphics;
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.JsonAccess.Data;

namespace OptiScoutSettingTool.ViewModel
{
    /// <summary>
    /// 出力設定画面Model(入力値は環境設定の単位の文字列)
    /// </summary>
    public partial class OutputSettingModel : ObservableValidator
    {
        #region 選択肢

        /// <summary>
        /// XmlIgnore keeps the fixed choice lists out of XML serialization of the model. Display
        /// names are read from Resouce when the model is built, so they do not change afterwards.
        /// </summary>
        [XmlIgnore]
        public List<RegisterMarkShapeData> ChoicesRegisterMarkShape { get; } = new List<RegisterMarkShapeData>
        {
            new RegisterMarkShapeData { Name = Resouce.RegisterMarkShapeNone, Value = RegisterMarkShape.None },
            new RegisterMarkShapeData { Name = Resouce.RegisterMarkShapeInside, Value = RegisterMarkShape.Inside },
            new RegisterMarkShapeData { Name = Resouce.RegisterMarkShapeOutside, Value = RegisterMarkShape.Outside },
            new RegisterMarkShapeData { Name = Resouce.RegisterMarkShapeNoMargin, Value = RegisterMarkShape.NoMargin },
            new RegisterMarkShapeData { Name = Resouce.RegisterMarkShapeSquare, Value = RegisterMarkShape.Square },
            new RegisterMarkShapeData { Name = Resouce.RegisterMarkShapeCircle, Value = RegisterMarkShape.Circle },
        };

        [XmlIgnore]
        public List<ColorData> ChoicesColor { get; } = new List<ColorData>
        {
            new ColorData { Name = Resouce.ColorNameBlack, Color = ColorType.Black },
            new ColorData { Name = Resouce.ColorNameRed, Color = ColorType.Red },
            new ColorData { Name = Resouce.ColorNameWhite, Color = ColorType.White },
            new ColorData { Name = Resouce.ColorNameRGB, Color = ColorType.RGB },
        };

        [XmlIgnore]
        public List<FillAroundTypeData> ChoicesFillAroundType { get; } = new List<FillAroundTypeData>
        {
            new FillAroundTypeData { Name = Resouce.FillAroundTypeNone, Value = Common.RegisterMarkFillAroundType.None },
            new FillAroundTypeData { Name = Resouce.FillAroundTypeSquare, Value = Common.RegisterMarkFillAroundType.Square },
            new FillAroundTypeData { Name = Resouce.FillAroundTypeCircle, Value = Common.RegisterMarkFillAroundType.Circle },
        };

        /// <summary>
        /// Not matched to the input data: the constructor always selects the first entry.
        /// </summary>
        [XmlIgnore]
        public List<RegisterMarkSplitDirData> ChoicesRegisterMarkSplitDir { get; } = new List<RegisterMarkSplitDirData>
        {
            new RegisterMarkSplitDirData { Name = Resouce.RegisterMarkSplitDirNone, Value = Common.RegisterMarkSplitDir.None },
            new RegisterMarkSplitDirData { Name = Resouce.RegisterMarkSplitDirVirtical, Value = Common.RegisterMarkSplitDir.Virtical },
            new RegisterMarkSplitDirData { Name = Resouce.RegisterMarkSplitDirHorizontal, Value = Common.RegisterMarkSplitDir.Horizontal },
        };

        [XmlIgnore]
        public List<CodeTypeData> ChoicesCodeType { get; } = new List<CodeTypeData>
        {
            new CodeTypeData { Name = Resouce.CodeTypeNone, Value = Common.CodeType.None },
            new CodeTypeData { Name = Resouce.CodeTypeBarcode, Value = Common.CodeType.Barcode },
            new CodeTypeData { Name = Resouce.CodeTypeQr, Value = Common.CodeType.QRcode },
        };

        /// <summary>
        /// Observable so a bound picker follows added or removed items; the constructor leaves it
        /// empty.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<string> ChoicesMaterialMedia { get; } = new ObservableCollection<string>();

        [XmlIgnore]
        public ObservableCollection<MaterialInfoData> ChoicesMaterialThick { get; } = new ObservableCollection<MaterialInfoData>();

        /// <summary>
        /// カット条件一覧
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<CutSpotColorData> CutSpotColorData { get; } = new ObservableCollection<CutSpotColorData>();

        #endregion

        #region 表示有無

        /// <summary>
        /// Plain properties without change notification, set once in the constructor; a later
        /// assignment would not refresh bindings.
        /// </summary>
        public bool VisibleCopySetting { get; set; }
        public bool VisibleRegisterMarkSetting { get; set; }
        public bool VisibleCodeSetting { get; set; }
        public bool VisibleMaterialInfoSetting { get; set; }
        public bool VisibleCuttingConditionSetting { get; set; }

        #endregion

        /// <summary>
        /// Not set by the constructor, so it stays empty until assigned.
        /// </summary>
        [ObservableProperty]
        private string dispUnit = string.Empty;

        // コピー設定
        [ObservableProperty]
        private string copyNumW = "1";
        /// <summary>
        /// Copy counts start at "1" and spacing at "0", held as strings; the constructor does not
        /// read copy values from the cut condition data.
        /// </summary>
        [ObservableProperty]
        private string copyNumH = "1";
        [ObservableProperty]
        private string copySpaseW = "0";
        [ObservableProperty]
        private string copySpaseH = "0";

        // レジスターマーク設定
        [ObservableProperty]
        private RegisterMarkShapeData registerMarkType;
        /// <summary>
        /// The constructor assigns every one of these non-nullable fields that lacks an
        /// initializer, so none is left null after construction.
        /// </summary>
        [ObservableProperty]
        private string registerMarkSize;
        [ObservableProperty]
        private string registerMarkWidth;
        [ObservableProperty]
        private string registerMarkOffset;
        [ObservableProperty]
        private ColorData registerMarkColor;
        /// <summary>
        /// [property: XmlIgnore] places the attribute on the generated RegisterMarkColorRGB
        /// property, which is what XmlSerializer inspects.
        /// </summary>
        [ObservableProperty]
        [property: XmlIgnore]
        private Color? registerMarkColorRGB = Colors.Black;
        [ObservableProperty]
        private FillAroundTypeData registerMarkFillAroundType;
        /// <summary>
        /// Filled from RegisterMarkMaxDistance, so this name and the JSON name differ.
        /// </summary>
        [ObservableProperty]
        private string registerMarkAddTerm;
        [ObservableProperty]
        private RegisterMarkSplitDirData registerMarkSplitDir;
        /// <summary>
        /// An int with a default of 2, unlike the string inputs, and not taken from the input data.
        /// </summary>
        [ObservableProperty]
        private int registerMarkSplitNum = 2;

        // コード設定
        [ObservableProperty]
        private CodeTypeData codeType;
        [ObservableProperty]
        private string codeSize;
        [ObservableProperty]
        private string codeOffsetX;
        [ObservableProperty]
        private string codeOffsetY;
        [ObservableProperty]
        private bool codeTextPrint;
        [ObservableProperty]
        private ColorData codeColor;
        [ObservableProperty]
        [property: XmlIgnore]
        private Color? codeColorRGB = Colors.Black;
        /// <summary>
        /// Eight independent flags, so several positions can be on at once; the built-in defaults
        /// turn on only bottom-left.
        /// </summary>
        [ObservableProperty]
        private bool codePrintPosBL;
        [ObservableProperty]
        private bool codePrintPosBR;
        [ObservableProperty]
        private bool codePrintPosTL;
        [ObservableProperty]
        private bool codePrintPosTR;
        [ObservableProperty]
        private bool codePrintPosLT;
        [ObservableProperty]
        private bool codePrintPosLB;
        [ObservableProperty]
        private bool codePrintPosRT;
        [ObservableProperty]
        private bool codePrintPosRB;

        // 素材設定
        [ObservableProperty]
        private DateTime materialGetDate;
        /// <summary>
        /// The field is validated on each change. The initial empty string fails [Required], so the
        /// constructor's final validation leaves an error on MaterialMedia until a media is set.
        /// </summary>
        [ObservableProperty]
        [NotifyDataErrorInfo]
        [Required]
        private string materialMedia = string.Empty;
        [ObservableProperty]
        private MaterialInfoData? materialThick;

        /// <summary>
        /// コンストラクタ(コピー用)
        /// </summary>
        public OutputSettingModel() : this(null, null)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="initData">加工条件情報Jsonデータ(mm) / nullの場合は初期値</param>
        /// <param name="appFuncCondition">アプリ機能条件設定データ</param>
        public OutputSettingModel(CutConditionParamJson? initData, AppFuncConditionJson? appFuncCondition)
        {
            // A null condition set becomes the all-true default, so every output section is shown.
            AppFuncConditionJson func = appFuncCondition ?? new AppFuncConditionJson();
            VisibleCopySetting = func.VisibleCopySetting;
            VisibleRegisterMarkSetting = func.VisibleRegisterMarkSetting;
            VisibleCodeSetting = func.VisibleCodeSetting;
            VisibleMaterialInfoSetting = func.VisibleMaterialInfoSetting;
            VisibleCuttingConditionSetting = func.VisibleCuttingConditionSetting;

            // 初期値(入力チェックを通る値)
            if (initData == null)
            {
                // The defaults are size 5, line width 0.5, offset 5, code width 10 and X offset 10
                // mm, with code printed bottom-left; everything not set here stays 0 or false.
                initData = new CutConditionParamJson();
                initData.RegisterMarkInfo.RegisterMarkSize = 5;
                initData.RegisterMarkInfo.RegisterMarkLineWidth = 0.5;
                initData.RegisterMarkInfo.RegisterMarkOffset = 5;
                initData.CodeInfo.CodeSize.Width = 10;
                initData.CodeInfo.CodeOffset.XVal = 10;
                initData.CodeInfo.CodePrintPosition.BottomLeft = true;
            }

            // Read once here, so changing the unit preference later does not reconvert the values
            // already held as strings.
            Unit unit = DataManager.Instance.PreferenseSetting.Unit;
            // Returns the mm value unchanged, or passes it through Utility.ConvMmToInch for Inch.
            // The result is formatted with double.ToString, which uses the current culture's
            // decimal separator, so 0.5 can become "0,5".
            string ToDisp(double mmVal)
            {
                return (unit == Unit.Inch ? Utility.ConvMmToInch(mmVal) : mmVal).ToString();
            }

            RegisterMarkInfo mark = initData.RegisterMarkInfo;
            // Each choice's enum value is cast to int and compared with the stored number.
            // FirstOrDefault yields null for an unknown number, so ?? falls back to the first
            // choice.
            registerMarkType = ChoicesRegisterMarkShape.FirstOrDefault(a => (int)a.Value == mark.RegisterMarkType) ?? ChoicesRegisterMarkShape[0];
            registerMarkFillAroundType = ChoicesFillAroundType.FirstOrDefault(a => (int)a.Value == mark.RegisterMarkFillAroundType) ?? ChoicesFillAroundType[0];
            registerMarkSize = ToDisp(mark.RegisterMarkSize);
            registerMarkWidth = ToDisp(mark.RegisterMarkLineWidth);
            registerMarkOffset = ToDisp(mark.RegisterMarkOffset);
            registerMarkAddTerm = ToDisp(mark.RegisterMarkMaxDistance);
            // The color selections always start at Black and ignore the input data.
            registerMarkColor = ChoicesColor[0];
            registerMarkSplitDir = ChoicesRegisterMarkSplitDir[0];

            CodeInfo code = initData.CodeInfo;
            codeType = ChoicesCodeType.FirstOrDefault(a => (int)a.Value == code.CodeType) ?? ChoicesCodeType[0];
            codeSize = ToDisp(code.CodeSize.Width);
            codeOffsetX = ToDisp(code.CodeOffset.XVal);
            codeOffsetY = ToDisp(code.CodeOffset.YVal);
            codeTextPrint = code.IsPrintCodeText;
            codeColor = ChoicesColor[0];
            codePrintPosBL = code.CodePrintPosition.BottomLeft;
            codePrintPosBR = code.CodePrintPosition.BottomRight;
            codePrintPosTL = code.CodePrintPosition.TopLeft;
            codePrintPosTR = code.CodePrintPosition.TopRight;
            codePrintPosLT = code.CodePrintPosition.LeftTop;
            codePrintPosLB = code.CodePrintPosition.LeftBottom;
            codePrintPosRT = code.CodePrintPosition.RightTop;
            codePrintPosRB = code.CodePrintPosition.RightBottom;

            // Fields are assigned directly above, bypassing the generated setters, so no
            // per-property validation or change notification has run yet. This call checks
            // everything once, so errors are present before the first edit.
            ValidateAllProperties();
        }
    }
}
