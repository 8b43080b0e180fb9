/*
 * Holds the editable values of a preferences screen and validates them through
 * ObservableValidator. The constructor copies a PreferenseSetting into the backing fields, sets
 * the visibility flags from the function conditions, and then validates once. The CheckVal command
 * runs the same validation again.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.JsonAccess.Data;

namespace OptiScoutSettingTool.ViewModel
{
    /// <summary>
    /// 環境設定画面Model
    /// </summary>
    public partial class PreferencesModel : ObservableValidator
    {
        /// <summary>
        /// 単位の選択肢
        /// </summary>
        [XmlIgnore]
        public List<UnitData> ChoiscesUnitData { get; } = Enum.GetValues<Unit>()
            .Select(a => new UnitData { Name = UnitEnum.ToStr(a), Value = a })
            .ToList();

        /// <summary>
        /// After construction this always refers to an entry of ChoiscesUnitData, because the
        /// constructor looks it up there.
        /// </summary>
        [ObservableProperty]
        private UnitData unitSetting;

        [ObservableProperty]
        private string iPAddress = string.Empty;

        [ObservableProperty]
        private string port = string.Empty;

        /// <summary>
        /// Required makes an empty path, including this initial string.Empty, a validation error.
        /// </summary>
        [ObservableProperty]
        [NotifyDataErrorInfo]
        [Required]
        private string outputPath = string.Empty;

        // 表示有無
        public bool VisibleUnitSetting { get; set; }
        public bool VisibleMaterialSetting { get; set; }
        public bool VisibleDirSetting { get; set; }

        /// <summary>
        /// コンストラクタ(コピー用)
        /// </summary>
        public PreferencesModel() : this(new PreferenseSetting(), null)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="initData">プリファレンス初期値データ</param>
        /// <param name="appFuncCondition">アプリ機能条件設定データ</param>
        public PreferencesModel(PreferenseSetting initData, AppFuncConditionJson? appFuncCondition)
        {
            // When no conditions are given, a default instance supplies the visibility flags, as
            // the parameterless constructor does.
            AppFuncConditionJson func = appFuncCondition ?? new AppFuncConditionJson();
            VisibleUnitSetting = func.VisibleUnitSetting;
            VisibleMaterialSetting = func.VisibleMaterialSetting;
            VisibleDirSetting = func.VisibleDirSetting;

            // Falls back to the first choice when no entry carries the saved Unit.
            unitSetting = ChoiscesUnitData.FirstOrDefault(a => a.Value == initData.Unit) ?? ChoiscesUnitData[0];
            iPAddress = initData.IPAddress;
            port = initData.Port.ToString();
            outputPath = initData.OXFOutputPath;

            // The fields above are assigned directly, which bypasses the generated setters and
            // their per-property validation, so every property is validated here once.
            ValidateAllProperties();
        }

        /// <summary>
        /// 入力値チェック
        /// </summary>
        [RelayCommand]
        private void CheckVal()
        {
            ValidateAllProperties();
        }
    }
}
