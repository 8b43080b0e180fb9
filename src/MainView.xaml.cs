/*
 * Runs a two-tab settings page that loads start-up data, lets the user edit output and preference
 * values, and writes a cut-condition JSON file plus a result line on the console. The constructor
 * fills DataManager in order: app config files, the cut-spot data at ArgumentData.DataFilePath,
 * the cut-condition file that data points to, the material XML and the saved preferences. It then
 * builds both tab views once from that data. OK validates both tab models, writes the
 * cut-condition file, stores a SUCCESS result in _retMsg and quits, while Cancel quits with
 * _retMsg still empty. The native window Closed handler prints _retMsg, or a USERCANSEL result
 * when it is empty, and page unload saves the preference values.
 */
using System.Text;
using System.Text.Json;
using System.Xml.Serialization;
using CommunityToolkit.Maui.Core.Extensions;
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.JsonAccess.Data;
using OptiScoutSettingTool.Translate;
using OptiScoutSettingTool.ViewModel;

namespace OptiScoutSettingTool;

public partial class MainView : ContentPage
{

    /// <summary>
    /// Output-settings tab, built once in the constructor and reassigned to TabContentView on each
    /// switch, so values typed into it survive tab changes; btnOK_Clicked casts it back to
    /// OutputSetting to read its model.
    /// </summary>
    private readonly View vwOutputSetting;
    /// <summary>
    /// Preferences tab, built once like the output tab; both btnOK_Clicked and ContentPage_Unloaded
    /// cast it back to Preferences to read its model.
    /// </summary>
    private readonly View vwPreferences;

    /// <summary>
    /// Result JSON printed at window close by OutJsonResultForConsol; only a successful OK fills
    /// it, and if it is still empty at close the result becomes USERCANSEL.
    /// </summary>
    String _retMsg = string.Empty;

    /// <summary>
    /// 初期化
    /// </summary>
    public MainView()
    {
        
        // Must run first, because ShowTab at the end of the constructor writes to TabContentView,
        // which this call creates.
        InitializeComponent();

        //終了処理ハンドラ
        AttachCloseEvent();

        //アプリケーション設定ファイル情報を取得
        AppStartConditionJson? appStartConditionJson;
        AppFuncConditionJson? appFuncConditionJson;

        // The return value is ignored; either out value stays null when its file is missing, so
        // the title below may be set to null and both views may receive a null func condition.
        LoadAppModeJson(out appStartConditionJson,out appFuncConditionJson);

        //アプリケーションタイトルを設定
        Shell.Current.Title = appStartConditionJson?.AppName ;

         //Optiscoutに設定するデータを取得
        CutSpotColorDataJson? cutSpotColorDataJson;

        //データファイルを読み込み
        LoadCutSpotColorDataJson(DataManager.Instance.ArgumentData.DataFilePath,out cutSpotColorDataJson);

        //読み込んだ設定をデータマネージャに格納メッセージ出力
        DataManager.Instance.CutSpotColorDataJson = cutSpotColorDataJson;

        // When the data file is missing, cutSpotColorDataJson is null and the lifted comparison
        // null == 0 is false, so the warning appears only for a loaded file whose CutSpotColors
        // list is empty.
        if(cutSpotColorDataJson?.CutSpotColors.Count == 0)
        {
            LogOut.Instance.LogWarn($"Warning! No CutSpotColordata available.");
        }

        //カットコンディションファイルを読み込み・データマネージャに格納
        CutConditionParamJson? cutConditionJson = LoadCutConditionJson(cutSpotColorDataJson?.CutConditionPath);

        //素材情報を読み込み
        MaterialInfosWithDateTime? materialInfos;

        // The return value is ignored; when the material file does not exist, materialInfos stays
        // null and DataManager receives null.
        LoadMaterialDataFile(out materialInfos);

        //素材情報を設定
        DataManager.Instance.MaterialInfos = materialInfos;

        //データファイルを読み込み
        PreferenseSetting? preferenseSetting = LoadPreferences();

        // A null result leaves the PreferenseSetting that DataManager already holds, and the
        // Preferences view below is built from that existing value.
        if (preferenseSetting != null)
        {
            DataManager.Instance.PreferenseSetting = preferenseSetting;
        }

         //Outputpアイテム作成
        vwOutputSetting = new OutputSetting(cutConditionJson,appFuncConditionJson);

        //プレファレンスアイテム作成
        vwPreferences = new Preferences(DataManager.Instance.PreferenseSetting,appFuncConditionJson);

        // Output settings is the first tab shown; the radio button handlers switch tabs
        // afterwards.
        ShowTab(SettingTAB.OutputSetting);
    }

    /// <summary>
    /// 「出力設定」選択チェック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void rbtOutputSetting_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // Exceptions are logged and not rethrown, so a failed switch leaves the current tab
        // content in place.
        try
        {
            var radioButton = sender as RadioButton;
            // CheckedChanged fires both for the button being checked and for the one being
            // unchecked; the IsChecked test makes only the newly selected button switch tabs.
            if (radioButton != null && radioButton.IsChecked) 
            { 
                ShowTab(SettingTAB.OutputSetting); 
            }
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }
    }

    /// <summary>
    /// 「環境設定」選択チェック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void rbtPreference_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        try
        {
                var radioButton = sender as RadioButton;
                // Same filter as the output button, so the unchecking event from the other button
                // does nothing.
                if (radioButton != null && radioButton.IsChecked)
                {
                    ShowTab(SettingTAB.Preference); 
                }
        }
        catch (Exception ex)
        {
                LogOut.Instance.LogError(ex);
        }
    }
    /// <summary>
    /// OKボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void btnOK_Clicked(object sender, EventArgs e)
    {
        try
        {
            LogOut.Instance.LogInfo($"OK Button Clicked");
            
            //画面値を取得
            OutputSettingModel? vmOutputSetting = ((OutputSetting)vwOutputSetting).GetModelData();
            PreferencesModel? vmPreferences = ((Preferences)vwPreferences).GetModelData();

            // If either tab returns no model, nothing is validated or written and the window stays
            // open without a message.
            if (vmOutputSetting != null && vmPreferences != null)
            {
                //画面入力チェック
                List<string>? errorList = CheckInputValue(vmOutputSetting, vmPreferences);

                // CheckInputValue returns an empty list when every value passes. Otherwise the
                // errors are shown one per line with their section headings, for example the
                // copy-setting heading followed by a " －" range line, and the return keeps the
                // window open so the user can correct them.
                if(errorList != null && errorList.Count > 0)
                {
                    //エラーメッセージ作成
                    string errMsg = string.Join(System.Environment.NewLine,  errorList);

                    //メッセージ出力
                    await DisplayAlert("Alert", errMsg, Resouce.ButtonOK);

                    return;
                }

                //カットコンディションファイル作成
                CutConditionParamJson cutConditionParamJson = CreateOutputJsonData(vmOutputSetting, vmPreferences);

                //ファイル出力
                if (cutConditionParamJson.WriteToJson("C:\\GaltenexCmn\\RL7\\OST\\CutCondition.json")
                    == false)
                {
                    //エラーメッセージ出力
                    await DisplayAlert("Alert", Resouce.ErrCutCondJsonSave, Resouce.ButtonOK);
                    // On a failed write _retMsg stays empty, so a later close still reports
                    // USERCANSEL.
                    return;
                }
                
                //戻り値作成
                AppResultJson appResultJson = new AppResultJson();
                appResultJson.Result = new AppResult();
                // SUCCESS together with the path the file was just written to tells the console
                // caller where to find the cut-condition file.
                appResultJson.Result.Code = "SUCCESS";
                appResultJson.Result.Addinfos = "C:\\GaltenexCmn\\RL7\\OST\\CutCondition.json";
                // _retMsg must be set before AppFinish, because the window Closed handler reads it
                // at close time.
                _retMsg = appResultJson.GetJsonString();

                // Quitting closes the native window, which runs OnWindowClosed and prints the
                // result.
                AppFinish();
           }
        }
        catch (Exception ex)
        {
            // Exceptions from validation, writing or quitting are only logged, and _retMsg may
            // stay empty.
            LogOut.Instance.LogError(ex);
        }

    }

    /// <summary>
    /// キャンセルボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCancel_Clicked(object sender, EventArgs e)
    {

        try
        {
            LogOut.Instance.LogInfo($"Cancel Button Clicked");

            // Cancel leaves _retMsg empty, so the close handler reports USERCANSEL.
            AppFinish();
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }

    }

    /// <summary>
    /// アプリケーション制御設定ファイル情報を取得する
    /// </summary>
    /// <returns>
    /// 制御情報
    /// </returns>
    private bool LoadAppModeJson(
        out AppStartConditionJson? appStartConditionJson,
        out AppFuncConditionJson? appFuncConditionJson)
    {
        // Both outs start as null, so each one stays null when its file is absent.
        appStartConditionJson = null;
        appFuncConditionJson = null;

        var appDir = Utility.GetAppExternalFileDir();

        // Without an external directory the bare file name is resolved against the process working
        // directory.
        string fileName = appDir != null ? Path.Combine(appDir, "appStartCondition.json") : "appStartCondition.json";

        // A missing file is not treated as an error; the matching out value stays null.
        if (File.Exists(fileName))
        {
            appStartConditionJson = AppStartConditionJson.ReadFromJson(fileName);
        }

        fileName = appDir != null ? Path.Combine(appDir, "appFuncCondition.json") : "appFuncCondition.json";

        if (File.Exists(fileName))
        {
            appFuncConditionJson = AppFuncConditionJson.ReadFromJson(fileName);
        }

        // Returns true in every path; callers must check the out values instead.
        return true;
    }

    /// <summary>
    /// 画面を閉じる
    /// </summary>
    private void AppFinish()
    {
        // Does nothing when Application.Current is null; otherwise quitting closes the window and
        // fires OnWindowClosed.
        Application.Current?.Quit();
    }

    /// <summary>
    /// ウィンドウ終了ハンドラ設定処理
    /// </summary>
    private void AttachCloseEvent()
    {
        //ウィンドウ終了時
        if (Application.Current?.Windows.FirstOrDefault()?.Handler?.PlatformView is Microsoft.UI.Xaml.Window nativeWindow)
        {
            // Hooked only when the first window's platform view is a WinUI Window; without that,
            // no Closed handler runs and no result is printed.
            nativeWindow.Closed += OnWindowClosed; // .NETMAUI/ WINUI3
        }
    }

    /// <summary>
    /// プログラム終了処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnWindowClosed(object sender, object e)
    {
       
        // Runs on every window close, whether it comes from OK, from Cancel or from the user
        // closing the window.
        OutJsonResultForConsol();
    }

    /// <summary>
    /// プログラム終了時処理にプログラム実行結果を出力
    /// </summary>
    private void OutJsonResultForConsol()
    {
       // An empty message means no OK click completed its write, so the close is reported as a
       // user cancel.
       if (String.IsNullOrEmpty(_retMsg))
        {
            AppResultJson appResultJson = new AppResultJson();
            appResultJson.Result = new AppResult();
            appResultJson.Result.Code = "USERCANSEL";
            _retMsg = appResultJson.GetJsonString();
        } 
        //出力する結果をログに記録する
        LogOut.Instance.LogInfo(_retMsg);

        //プログラム結果コンソールに返す
        Console.WriteLine(_retMsg);
    }

    /// <summary>
    /// 各タブ画面へ遷移
    /// </summary>
    /// <param name="selectedTab"></param>
    private void ShowTab(SettingTAB selectedTab)
    {

        // Any tab value other than the two known ones maps to null and leaves the current content
        // unchanged.
        View? selectedView = selectedTab switch
        {
            SettingTAB.OutputSetting => vwOutputSetting,
            SettingTAB.Preference => vwPreferences,
            _ => null,
        };

        if (selectedView != null)
        {
            TabContentView.Content = selectedView;
        }
    }

    /// <summary>
    /// アプリケーション設定ファイル情報を取得する
    /// </summary>
    /// <returns>
    /// アプリケーション設定ファイル情報
    /// </returns>
    private PreferenseSetting? LoadPreferences()
    {

        // Reads the same Const.APP_SETTING_FILE path that SavePreferences writes, so preferences
        // saved on unload are the ones loaded at the next start.
        return PreferenseSetting.ReadFromJson(Common.Const.APP_SETTING_FILE);
    }

    /// <summary>
    /// カットコンディションファイルを読み込み。
    /// </summary>
    /// <param name="filePath">
    /// カットコンディションファイルのパス
    /// </param>
    /// <returns>
    /// カットコンディション情報
    /// </returns>
    private CutConditionParamJson? LoadCutConditionJson( string? filePath)
    {
    

        // A null or blank path, for example when cut-spot data failed to load or has no
        // CutConditionPath, yields null, and OutputSetting then receives null.
        if ((filePath == null) || string.IsNullOrWhiteSpace(filePath)) {
            return null;
         }

        // A missing file also yields null instead of letting the reader fail.
        if(File.Exists(filePath)==false)
        {
            return null;
        }

        return CutConditionParamJson.ReadFromJson(filePath);
    }

  
    /// <summary>
    /// アプリケーション設定ファイル情報を保存する
    /// </summary>

    private void SavePreferences()
    {
        // Writes only when a setting object exists; ContentPage_Unloaded creates one before
        // calling this.
        if (DataManager.Instance.PreferenseSetting != null)
        {
            string jsonFilePath = Common.Const.APP_SETTING_FILE;

            //ファイルに書き込み
            DataManager.Instance.PreferenseSetting.WriteToJson(jsonFilePath);
        }
    }

    /// <summary>
    /// 入力チェック処理
    /// </summary>
    /// <returns>
    /// エラーメッセージの一覧（エラーなしの場合は空）
    /// </returns>
    private List<string>? CheckInputValue( OutputSettingModel osm ,PreferencesModel prm)
    {

        // Always returns a non-null list, which is empty when all inputs pass. Each section
        // collects its own errors, and a section's heading plus its items are appended only when
        // that section has at least one error.
        List<string> retErr = new List<string>();
        //コピー設定エラー用
        List<string> copySettingErr = new List<string>();

        //コピー枚数（幅）チェック
        if (!double.TryParse(osm.CopyNumW, out double copyNumW) || copyNumW < 1 || copyNumW > 9999)
        {
            // Bounds are inclusive and the text is parsed as a double: "0" and "abc" fail, while
            // "1", "9999" and even "1.5" pass.
            copySettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr,Resouce.CopyNum,1, 9999));
        }

        //コピー枚数（高さ）チェック
        if (!double.TryParse(osm.CopyNumH, out double copyNumH) || copyNumH < 1 || copyNumH > 9999)
        {
            copySettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CopyNum, 1, 9999));
        }
        
        //コピー間隔（幅）チェック
        if (prm.UnitSetting.Value == OptiScoutSettingTool.Common.Unit.Mm)
        {
            // The millimetre limits are literals here; the inch branch reads the matching limits
            // from fields of a Const instance.
            if (!double.TryParse(osm.CopySpaseW, out double copySpaseW) || copySpaseW < 0 || copySpaseW > 1000)
            {
                copySettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CopySpace, 0, 1000));
            }

            //コピー間隔（高さ）チェック
            if (!double.TryParse(osm.CopySpaseH, out double copySpaseH) || copySpaseH < 0 || copySpaseH > 1000)
            {
                copySettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CopySpace, 0, 1000));
            }
        }
        else
        {
            // Const is instantiated because the inch limits are instance members.
            Const cc = new Const();
            if (!double.TryParse(osm.CopySpaseW, out double copySpaseW) || copySpaseW < cc.COPY_SPACE_INCH_MIN || copySpaseW > cc.COPY_SPACE_INCH_MAX)
            {
                copySettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CopySpace, cc.COPY_SPACE_INCH_MIN, cc.COPY_SPACE_INCH_MAX));
            }

            //コピー間隔（高さ）チェック
            if (!double.TryParse(osm.CopySpaseH, out double copySpaseH) || copySpaseH < cc.COPY_SPACE_INCH_MIN || copySpaseH > cc.COPY_SPACE_INCH_MAX)
            {
                copySettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CopySpace, cc.COPY_SPACE_INCH_MIN, cc.COPY_SPACE_INCH_MAX));
            }
        }

        //画面入力にエラーがあれば画面を表示
        if (copySettingErr.Count > 0)
        {
            // The heading goes first so that the " －" items that follow read as belonging to it.
            retErr.Add(Resouce.CopySetting);
            retErr.AddRange(copySettingErr);
        }


        //レジマーク設定エラー用
        List<string> registerMarkSettingErr = new List<string>();

        // When the mark type is None the whole register-mark section is skipped, so none of its
        // fields are validated.
        if (osm.RegisterMarkType.Value != OptiScoutSettingTool.Common.RegisterMarkShape.None)
        {
            double? mxCutPintLength = null;
            if (DataManager.Instance.CutSpotColorDataJson != null)
            {
                // The add-term upper bound is the longer side of the data size; for example, 300
                // wide and 200 high gives 300. It stays null when no cut-spot data is loaded.
                mxCutPintLength = Math.Max(DataManager.Instance.CutSpotColorDataJson.DataSize.Height, DataManager.Instance.CutSpotColorDataJson.DataSize.Width);
            }
            if (prm.UnitSetting.Value == OptiScoutSettingTool.Common.Unit.Mm)
            {
                // Mark size must be between 4 and 40 mm inclusive.
                if (!double.TryParse(osm.RegisterMarkSize, out double registerMarkSize) || registerMarkSize < 4 || registerMarkSize > 40)
                {
                    //エラーメッセージ出力
                    registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkSize, 4, 40));
                }

                //太さ
                if (osm.RegisterMarkType.Value == Common.RegisterMarkShape.Inside 
                        || osm.RegisterMarkType.Value == Common.RegisterMarkShape.Outside)
                {
                    // Line width is checked only for the Inside and Outside shapes, with a range
                    // of 0.3 to 2 mm.
                    if (!double.TryParse(osm.RegisterMarkWidth, out double registerMarkWidth) || registerMarkWidth < 0.3 || registerMarkWidth > 2)
                    {
                        //エラーメッセージ出力
                        registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkWidth, 0.3, 2));
                    }
                }


                if (!double.TryParse(osm.RegisterMarkOffset, out double registerMarkOffset) || registerMarkOffset < 0 || registerMarkOffset > 40)
                {
                    //エラーメッセージ出力
                    registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkOffset, 0, 40));
                }

                // When the bound is null, the lifted comparison registerMarkAddTerm > null is
                // false, so only the lower limit of 0 is enforced.
                if (!double.TryParse(osm.RegisterMarkAddTerm, out double registerMarkAddTerm) || registerMarkAddTerm < 0 
                        || registerMarkAddTerm > mxCutPintLength)
                {
                    //エラーメッセージ出力
                    registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkAddTerm, 0, mxCutPintLength));
                } 
            }
            else
            {

                Const cc = new Const();
                if (!double.TryParse(osm.RegisterMarkSize, out double registerMarkSize) || registerMarkSize < cc.REGISTER_MARK_SIZE_INCH_MIN || registerMarkSize > cc.REGISTER_MARK_SIZE_INCH_MAX)
                {
                    //エラーメッセージ出力
                    registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkSize, cc.REGISTER_MARK_SIZE_INCH_MIN, cc.REGISTER_MARK_SIZE_INCH_MAX));
                }

                //太さ
                if (osm.RegisterMarkType.Value == Common.RegisterMarkShape.Inside 
                        || osm.RegisterMarkType.Value == Common.RegisterMarkShape.Outside)
                {
                    if (!double.TryParse(osm.RegisterMarkWidth, out double registerMarkWidth) || registerMarkWidth < cc.REGISTER_MARK_WIDTH_INCH_MIN || registerMarkWidth > cc.REGISTER_MARK_WIDTH_INCH_MAX)
                    {
                        //エラーメッセージ出力
                        registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkWidth, cc.REGISTER_MARK_WIDTH_INCH_MIN,cc.REGISTER_MARK_WIDTH_INCH_MAX));
                    }
                }


                if (!double.TryParse(osm.RegisterMarkOffset, out double registerMarkOffset) || registerMarkOffset < cc.REGISTER_MARK_OFFSET_INCH_MIN || registerMarkOffset > cc.REGISTER_MARK_OFFSET_INCH_MAX)
                {
                    //エラーメッセージ出力
                    registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkOffset, cc.REGISTER_MARK_OFFSET_INCH_MIN,cc.REGISTER_MARK_OFFSET_INCH_MAX));
                }

                // The data size is compared as-is in the millimetre branch but converted here, so
                // the bound is in the same unit as the typed inch value.
                if(mxCutPintLength != null) {
                    mxCutPintLength= Utility.ConvMmToInch((double)mxCutPintLength);
                }

                if (!double.TryParse(osm.RegisterMarkAddTerm, out double registerMarkAddTerm) || registerMarkAddTerm < cc.REGISTER_MARK_ADD_TERM_INCH_MIN 
                        || registerMarkAddTerm > mxCutPintLength)
                {
                    //エラーメッセージ出力
                    registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkAddTerm, cc.REGISTER_MARK_ADD_TERM_INCH_MIN, mxCutPintLength));

                }

            }

            //分割線
            if (osm.RegisterMarkSplitDir.Value != Common.RegisterMarkSplitDir.None)
            {
                // The split count is checked only when a split direction is chosen; it must be
                // between 2 and 10 inclusive and is compared directly without parsing.
                if (osm.RegisterMarkSplitNum < 2 || osm.RegisterMarkSplitNum > 10)
                {
                    //エラーメッセージ出力
                    registerMarkSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.RegisterMarkSplitNum, 2, 10));
                }
            }

            //画面入力にエラーがあれば画面を表示
            if (registerMarkSettingErr.Count > 0)
            {
                retErr.Add(Resouce.RegisterMarkSetting);
                retErr.AddRange(registerMarkSettingErr);
            }
        }
        // The code section is validated for every code type.
        List<string> codeSettingErr = new List<string>();

        //コードサイズ
        if (prm.UnitSetting.Value == OptiScoutSettingTool.Common.Unit.Mm)
        {
            // Code size must be between 10 and 50 mm inclusive.
            if (!double.TryParse(osm.CodeSize, out double codeSize) || codeSize < 10 || codeSize > 50)
            {
                //エラーメッセージ出力
                codeSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CodeSize, 10, 50));
            }
            //コード位置
            if (!double.TryParse(osm.CodeOffsetX, out double codeOffsetX) || codeOffsetX < 10 || codeOffsetX > 50)
            {
                //エラーメッセージ出力
                codeSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CodeOffset, 10, 50));
            }
            // The Y offset may be 0, while the X offset above starts at 10.
            if (!double.TryParse(osm.CodeOffsetY, out double codeOffsetY) || codeOffsetY < 0 || codeOffsetY > 50)
            {
                //エラーメッセージ出力
                codeSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CodeOffsetPrintData, 0, 50));
            }
        }
        else
        {
            Const cc = new Const();
            if ( !double.TryParse(osm.CodeSize, out double codeSize) || codeSize < cc.CODE_SIZE_INCH_MIN || codeSize > cc.CODE_SIZE_INCH_MAX)
            {
                //エラーメッセージ出力
                codeSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CodeSize, cc.CODE_SIZE_INCH_MIN, cc.CODE_SIZE_INCH_MAX));
            }
            //コード位置
            if (!double.TryParse(osm.CodeOffsetX, out double codeOffsetX) || codeOffsetX < cc.CODE_OFFSET_INCH_MIN || codeOffsetX > cc.CODE_OFFSET_INCH_MAX)
            {
                //エラーメッセージ出力
                codeSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CodeOffset, cc.CODE_OFFSET_INCH_MIN, cc.CODE_OFFSET_INCH_MAX));
            }
            if (!double.TryParse(osm.CodeOffsetY, out double codeOffsetY) || codeOffsetY < cc.CODE_PRINT_OFFSET_INCH_MIN || codeOffsetY > cc.CODE_PRINT_OFFSET_INCH_MAX)
            {
                //エラーメッセージ出力
                codeSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_RangeErr, Resouce.CodeOffsetPrintData, cc.CODE_PRINT_OFFSET_INCH_MIN, cc.CODE_PRINT_OFFSET_INCH_MAX));
            }
        }

        // At least one of the eight print positions must be checked; when all are false, a single
        // error is added.
        if (osm.CodePrintPosBL == false &&
            osm.CodePrintPosBR == false &&
            osm.CodePrintPosTL == false &&
            osm.CodePrintPosTR == false &&
            osm.CodePrintPosLT == false &&
            osm.CodePrintPosLB == false &&
            osm.CodePrintPosRT == false &&
            osm.CodePrintPosRB == false )
        {
            //エラーメッセージ出力
            codeSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_NoCheckErr, Resouce.PrintPosition));
        }

        //画面入力にエラーがあれば画面を表示
        if (codeSettingErr.Count > 0)
        {
            retErr.Add(Resouce.CodeSetting);
            retErr.AddRange(codeSettingErr);
        }



        // Media and output-path checks rely on the models' own validation errors through GetErrors
        // rather than re-testing the values here.
        List<string> materialServerSettingErr = new List<string>();

        //素材情報
        if (osm.GetErrors(nameof(osm.MaterialMedia)).Count() > 0)
        {
            //エラーメッセージ出力
            materialServerSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_NoSelectedErr, Resouce.MaterialMedia));

        }
        // Once this check passes, CreateOutputJsonData fills the media fields from the selected
        // thickness entry.
        if (osm.MaterialThick == null)
        {
            //エラーメッセージ出力
            materialServerSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_NoSelectedErr, Resouce.MaterialThick));
        }


        //画面入力にエラーがあれば画面を表示
        if (materialServerSettingErr.Count > 0)
        {
            retErr.Add(Resouce.MaterialServerSetting);
            retErr.AddRange(materialServerSettingErr);
        }


        List<string> preferenceSettingErr = new List<string>();

        //出力ファイルディレクトリ
        if (prm.GetErrors(nameof(prm.OutputPath)).Count() > 0)
        {
            //エラーメッセージ出力
            preferenceSettingErr.Add(" －" + string.Format(Resouce.ErrCheck_NoInputErr, Resouce.SettingDirOutput));
        }


        //画面入力にエラーがあれば画面を表示
        if (preferenceSettingErr.Count > 0)
        {
            retErr.Add(Resouce.TabPreferenceSetting);
            retErr.AddRange(preferenceSettingErr);
        }

        // Sections appear in a fixed order: copy, register mark, code, material, then preferences.
        return retErr;
    }

    /// <summary>
    /// カットスポット情報を読み込み
    /// </summary>
    /// <param name="path">
    /// データのパス
    /// </param>
    /// <param name="cutSpotColorDataJson">
    /// 読み込んだ値が格納されたカットスポットデータ
    /// </param>
    /// <returns>
    /// true…正常に読み込みされた false…正常に読み込まれていない
    /// </returns>
    private bool LoadCutSpotColorDataJson(string path, out CutSpotColorDataJson? cutSpotColorDataJson)
    {
        // Returns true as soon as the file exists, even if the reader yields null; the constructor
        // ignores the return value.
        bool retVal = false;

        cutSpotColorDataJson = null;

        //パスが存在しなければ処理を行わない
        if (File.Exists(path))
        {
            //カットスポット情報を読み込み
            cutSpotColorDataJson = CutSpotColorDataJson.ReadFromJson(path);

            retVal = true;
        }

        return retVal;

    }


    /// <summary>
    /// 素材情報ファイルを読み込み
    /// </summary>
    /// <param name="materialInfos">
    /// 読み込んだ値が格納された素材情報
    /// </param>
    /// <returns>
    /// true…正常に読み込みされた false…正常に読み込まれていない
    /// </returns>
    private bool LoadMaterialDataFile( out MaterialInfosWithDateTime? materialInfos)
    {
        bool retVal = false;

        materialInfos = null;

        //UTF8Encoding
        UTF8Encoding enc = new UTF8Encoding(false);

        //materialパスを作成
        var mtFileName= "C:\\GaltenexCmn\\RL7\\OST\\MaterialInfos.txt";

        //パスが存在しなければ処理を行わない
        if (File.Exists(mtFileName))
        {
            // The whole file is read as UTF-8 text, and the content is handed to the XML
            // deserializer as MaterialInfosWithDateTime.
            using (StreamReader srMtFileName = new StreamReader(mtFileName, enc))
            {
                //素材情報ファイルを全て読み込み
                var data  =srMtFileName.ReadToEnd();

                materialInfos = Utility.DeserializeXmlData<MaterialInfosWithDateTime>(data);
                // Set to true whenever the file existed, whatever the deserializer returned.
                retVal = true;
            }
        }

        return retVal;

    }

    /// <summary>
    /// 画面の値からカットコンディション情報を作成
    /// </summary>
    /// <param name="vmOutputSetting"></param>
    /// <param name="vmPreferences"></param>
    /// <returns></returns>
    private CutConditionParamJson CreateOutputJsonData(OutputSettingModel vmOutputSetting, PreferencesModel vmPreferences)
    {
        // Fields not set below keep the defaults of a new CutConditionParamJson.
        CutConditionParamJson cutConditionParamJson = new CutConditionParamJson();

        if(DataManager.Instance.CutSpotColorDataJson != null) { 
            // Left at its default when no cut-spot data was loaded.
            cutConditionParamJson.ParamVersion = DataManager.Instance.CutSpotColorDataJson.ParamVersion;
        }
        // Uses the page title, which the constructor set from AppName, so it is null when the app
        // start file was missing.
        cutConditionParamJson.CreatedBy = Shell.Current.Title;
        cutConditionParamJson.IsReadOnly = true;
        cutConditionParamJson.OXFFilePath = vmPreferences.OutputPath; 
        cutConditionParamJson.PresetName = string.Empty;
        cutConditionParamJson.MediaListGetTime = vmOutputSetting.MaterialGetDate;
        
        var sltMtTh= vmOutputSetting.MaterialThick;
        // Media fields are filled only when a thickness is selected, and validation already
        // requires one.
        if(sltMtTh!= null) { 
            cutConditionParamJson.Guid = sltMtTh.Guid; 
            cutConditionParamJson.MediaName = sltMtTh.Name;

            // For example, "1.5" gives 1.5, and an empty or non-numeric text gives 0.
            if (double.TryParse(sltMtTh.Thick,out double outputvalue))
            {
                cutConditionParamJson.Thickness = outputvalue;
        	}
        	else
        	{
                cutConditionParamJson.Thickness= 0;
            }
            cutConditionParamJson.MediaType = sltMtTh.Type; 
            cutConditionParamJson.Description= sltMtTh.Disctiption;
            cutConditionParamJson.UserMemo = sltMtTh.Comment;
        }

        // MaterialMethods is read from DataManager but not set in this file; when it is null, no
        // spot-color presets are added.
        if (DataManager.Instance.MaterialMethods != null)
        {

            foreach (MaterialMethod method in DataManager.Instance.MaterialMethods.MaterialMethodList)
        	{
                SoptColorPreset preset =new SoptColorPreset();
                // The name comes from the first cut-spot color whose MaterialMethod matches both
                // Type and Color; if there is no match or no data, the name is empty, and with
                // duplicate matches the first one wins.
                preset.SpotColorName = DataManager.Instance.CutSpotColorDataJson?.CutSpotColors.Where(a => a.MaterialMethod != null)?.FirstOrDefault(a => a.MaterialMethod?.Type == method.Type
                                                                             && a.MaterialMethod.Color == method.Color)?.CutSpotColorName ?? string.Empty;
                preset.CuttingConditionName = method.Type;
                // The color text is converted by GetColorFromStrX16 and then split into 0–255 byte
                // channels.
                var wkColor = Utility.GetColorFromStrX16(method.Color);
                preset.Red = wkColor.GetByteRed();
                preset.Green = wkColor.GetByteGreen();
                preset.Blue = wkColor.GetByteBlue();

                cutConditionParamJson.SpotColorPresets.Add(preset);
            }   
        }

        //レジスターマークモード（常に3)
        cutConditionParamJson.RegisterMarkInfo.RegisterMarkMode = (int)RegisterMarkMode.Condition;

        // The file always stores millimetres: millimetre input passes through ConvDouble, and inch
        // input is also converted by ConvInchToMm. These values are written even when the mark
        // type is None, which validation skipped.
        if(vmPreferences.UnitSetting.Value == OptiScoutSettingTool.Common.Unit.Mm)
        {
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkOffset = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkOffset);
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkMaxDistance = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkAddTerm);
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkLineWidth = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkWidth);
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkSize = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkSize);
        }
        else
        {
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkOffset = OptiScoutSettingTool.Common.Utility.ConvInchToMm(OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkOffset));
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkMaxDistance = OptiScoutSettingTool.Common.Utility.ConvInchToMm(OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkAddTerm));
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkLineWidth = OptiScoutSettingTool.Common.Utility.ConvInchToMm((OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkWidth)));
            cutConditionParamJson.RegisterMarkInfo.RegisterMarkSize = OptiScoutSettingTool.Common.Utility.ConvInchToMm(OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.RegisterMarkSize));

        }
        
        // Enum selections are stored as their integer values.
        cutConditionParamJson.RegisterMarkInfo.RegisterMarkType = (int)vmOutputSetting.RegisterMarkType.Value;
        cutConditionParamJson.RegisterMarkInfo.RegisterMarkFillAroundType = (int)vmOutputSetting.RegisterMarkFillAroundType.Value;

        cutConditionParamJson.CodeInfo.CodeType = (int)vmOutputSetting.CodeType.Value;
        if (vmPreferences.UnitSetting.Value == OptiScoutSettingTool.Common.Unit.Mm)
        {
            // The single CodeSize value is used for both width and height, so the code written out
            // is always square.
            cutConditionParamJson.CodeInfo.CodeSize.Width = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeSize);
            cutConditionParamJson.CodeInfo.CodeSize.Height = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeSize);
            cutConditionParamJson.CodeInfo.CodeOffset.XVal = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeOffsetX);
            cutConditionParamJson.CodeInfo.CodeOffset.YVal = OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeOffsetY);
        }
        else
        {
            cutConditionParamJson.CodeInfo.CodeSize.Width = OptiScoutSettingTool.Common.Utility.ConvInchToMm(OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeSize));
            cutConditionParamJson.CodeInfo.CodeSize.Height = OptiScoutSettingTool.Common.Utility.ConvInchToMm(OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeSize));
            cutConditionParamJson.CodeInfo.CodeOffset.XVal = OptiScoutSettingTool.Common.Utility.ConvInchToMm(OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeOffsetX));
            cutConditionParamJson.CodeInfo.CodeOffset.YVal = OptiScoutSettingTool.Common.Utility.ConvInchToMm(OptiScoutSettingTool.Common.Utility.ConvDouble(vmOutputSetting.CodeOffsetY));
        }
        cutConditionParamJson.CodeInfo.IsPrintCodeText = vmOutputSetting.CodeTextPrint;

        // The eight print-position flags are copied one to one, matching the eight checked in
        // CheckInputValue.
        cutConditionParamJson.CodeInfo.CodePrintPosition.BottomLeft = vmOutputSetting.CodePrintPosBL;
        
        cutConditionParamJson.CodeInfo.CodePrintPosition.BottomRight = vmOutputSetting.CodePrintPosBR;
        cutConditionParamJson.CodeInfo.CodePrintPosition.TopLeft = vmOutputSetting.CodePrintPosTL;
        
        cutConditionParamJson.CodeInfo.CodePrintPosition.TopRight = vmOutputSetting.CodePrintPosTR;
        cutConditionParamJson.CodeInfo.CodePrintPosition.LeftTop = vmOutputSetting.CodePrintPosLT;
        
        cutConditionParamJson.CodeInfo.CodePrintPosition.LeftBottom = vmOutputSetting.CodePrintPosLB;
        
        cutConditionParamJson.CodeInfo.CodePrintPosition.RightTop = vmOutputSetting.CodePrintPosRT;
        
        cutConditionParamJson.CodeInfo.CodePrintPosition.RightBottom = vmOutputSetting.CodePrintPosRB;

        return cutConditionParamJson;
    }


    /// <summary>
    /// 　Pageを閉じたときに発生。
    ///iOS の場合: PageがStackから Pop されたときに発火。
    ///Android の場合: Pageが生成されたときに発火。
    ///Windows の場合: PageがStackから Pop されたときに発火。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ContentPage_Unloaded(object sender, EventArgs e)
    {
        try
        {
            // Copies only the preferences tab into DataManager and saves it on every unload,
            // whether the user pressed OK, pressed Cancel or closed the window; output-tab values
            // are not saved here.
            var vmPreferences = ((Preferences)vwPreferences).GetModelData();
            if (vmPreferences != null)
            {
                if (DataManager.Instance.PreferenseSetting == null)
                {
                    // Created when the start-up load returned no settings, so SavePreferences has
                    // an object to write.
                    DataManager.Instance.PreferenseSetting = new PreferenseSetting();
                }
                DataManager.Instance.PreferenseSetting.Unit = vmPreferences.UnitSetting.Value;
                DataManager.Instance.PreferenseSetting.IPAddress = vmPreferences.IPAddress;
                // The port text is converted to an integer by ConvInt before it is stored.
                DataManager.Instance.PreferenseSetting.Port = OptiScoutSettingTool.Common.Utility.ConvInt(vmPreferences.Port);
                DataManager.Instance.PreferenseSetting.OXFOutputPath = vmPreferences.OutputPath;

                SavePreferences();
            }
        }
        catch (Exception ex)
        {
            // On failure the error is only logged, and the preferences may not be saved.
            LogOut.Instance.LogError(ex);
        }
    }
}
