/*
 * A preferences panel whose PreferencesModel, built from the initial settings and app-function
 * conditions, is the binding context that XAML controls read and write. Edits stay in that model
 * until the view unloads, when unit, IP address, port and output path are copied into the shared
 * DataManager.Instance.PreferenseSetting. The folder button runs the platform FolderPicker through
 * PickFolder and writes the chosen path back to the model. The connection test first pushes IP and
 * port into the shared settings, then opens MaterialCommPage modally with a callback that queries
 * the material server and stores a non-empty result in DataManager.Instance.MaterialInfos.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Storage;
using Microsoft.Maui.Controls.Xaml;
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.JsonAccess.Data;
using OptiScoutSettingTool.MaterialServerAccess;
using OptiScoutSettingTool.Translate;
using OptiScoutSettingTool.ViewModel;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace OptiScoutSettingTool;

public partial class Preferences : ContentView
{
    /// <summary>
    /// Single model instance shared by every handler here; replacing it would detach the bindings
    /// set in the constructor.
    /// </summary>
    private PreferencesModel _model;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="initData">プリファレンス初期値データ</param>
    /// <param name="appFuncCondition">アプリ機能条件設定データ</param>
    public Preferences(PreferenseSetting initData, AppFuncConditionJson appFuncCondition)
    {
        InitializeComponent();
        _model = new PreferencesModel(initData, appFuncCondition);
        BindingContext = _model;
    }

    /// <summary>
    /// プリファレンスModelデータ取得
    /// </summary>
    public PreferencesModel GetModelData()
    {

        // Callers get Utility.DeepCopy of the model, not the bound instance itself.
        return Utility.DeepCopy(_model);

    }

    /// <summary>
    /// Prefernce_Load
    /// </summary>
    private void ContentView_Loaded(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Prefernce_Unload
    /// </summary>
    private void ContentView_Unloaded(object sender, EventArgs e)
    {
        // Settings reach DataManager only on Unloaded; if one assignment throws, the later ones
        // are skipped and the error is only logged.
        try
        {

            // 単位
            DataManager.Instance.PreferenseSetting.Unit = _model.UnitSetting.Value;

            // 接続先IP
            DataManager.Instance.PreferenseSetting.IPAddress = _model.IPAddress;

            // Port
            DataManager.Instance.PreferenseSetting.Port = Utility.ConvInt(_model.Port, 0);

            // 設定データ出力先
            DataManager.Instance.PreferenseSetting.OXFOutputPath = _model.OutputPath;
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }
    }

    /// <summary>
    /// 出力先フォルダ選択
    /// </summary>
    private async void btnFolderSelect_Clicked(object sender, EventArgs e)
    {
        // The handler is async void, so nothing awaits it and exceptions must be caught and logged
        // here.
        try
        {
            // フォルダ選択
            string? iniPath = _model.OutputPath;

            // フォルダパス取得
            string? folderPath = await PickFolder(iniPath);

            // 取得できた場合は上書き
            if (folderPath != null)
            {
                // A null path from PickFolder means cancel or failure, so the previous output path
                // is kept.
                _model.OutputPath = folderPath;
            }
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }
    }

    /// <summary>
    /// Material情報接続テスト
    /// </summary>
    private async void btnConnectTest_Clicked(object sender, EventArgs e)
    {
        try
        {

            // 設定値を反映
            DataManager.Instance.PreferenseSetting.IPAddress = _model.IPAddress;
            // These are written before the dialog opens, so the shared settings hold the typed
            // values even if the test is cancelled.
            DataManager.Instance.PreferenseSetting.Port = Utility.ConvInt(_model.Port, 0);

            // Material情報接続テスト画面を表示
            MaterialCommPage materialCommPage = new MaterialCommPage(async (ip, port) =>
            {
                // The callback returns an empty string on success and an error text otherwise; an
                // IP that fails to parse or a null server reply keeps this connection error.
                string errMsg = Resouce.ErrMaterialServerConnect;

                // IP変換チェック
                if (IPAddress.TryParse(ip, out var ipAddress))
                {
                    var ret = await MaterialComm.GetMaterialList(ipAddress, port);

                    if (ret != null)
                    {
                        // For example, a reply with zero entries gives the nothing-found message,
                        // while one with three entries is stored and clears the error.
                        if (ret.MaterialInfoDataList == null ||
                            ret.MaterialInfoDataList.Count == 0)
                        {
                            errMsg = Resouce.ErrMaterialInfoNothing;
                        }
                        else
                        {
                            // 取得データをメモリで保持
                            DataManager.Instance.MaterialInfos = ret;
                            errMsg = string.Empty;
                        }
                    }
                }

                return errMsg;

            }, DataManager.Instance.PreferenseSetting.IPAddress,
            DataManager.Instance.PreferenseSetting.Port);

            // The second argument false pushes the page without animation.
            await this.Navigation.PushModalAsync(materialCommPage, false);

        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }
    }

    /// <summary>
    /// Folder Pick
    /// </summary>
    /// <param name="iniPath">初期フォルダパス</param>
    /// <returns></returns>
    private async Task<string?> PickFolder(string? iniPath, CancellationToken cancellationToken = default)
    {
        // Folder Piker
        var folderPickerResult =
            await FolderPicker.Default.PickAsync(iniPath, cancellationToken);

        // Both an unsuccessful pick and a null Folder lead to a null return.
        if (folderPickerResult.IsSuccessful)
        {
            return folderPickerResult.Folder?.Path;
        }

        return null;
    }
}
