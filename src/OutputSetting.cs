/*
 * Builds the output-settings view: it wraps the cut-condition and app-function JSON in an
 * OutputSettingModel and binds it, asks a material server for material lists and material methods,
 * fills the media and thickness pickers, and shows which method applies to each cut spot color.
 * Server calls run inside a modal MaterialCommPage. Each call's local function writes its result
 * into DataManager.Instance (MaterialInfos or MaterialMethods). The page's Unloaded handler and
 * this view's Loaded handler then rebuild the display from that shared state. Choosing a media
 * clears the thickness, and choosing a thickness fetches that material's methods. The RGB buttons
 * push an RGBSettings page and await its TaskCompletionSource for the chosen color.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Graphics;
using OptiScoutSettingTool.Common;
using OptiScoutSettingTool.Data;
using OptiScoutSettingTool.IPC;
using OptiScoutSettingTool.JsonAccess.Data;
using OptiScoutSettingTool.MaterialServerAccess;
using OptiScoutSettingTool.ViewModel;
using System.Net;
namespace OptiScoutSettingTool;

public partial class OutputSetting : ContentView
{
    /// <summary>
    /// The bound model; handlers change it directly so the pickers and lists follow through the
    /// bindings.
    /// </summary>
    OutputSettingModel _model;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="initData">加工条件情報Jsonデータ</param>
    public OutputSetting(CutConditionParamJson initData, AppFuncConditionJson appFuncCondition)
    {
        InitializeComponent();
        _model = new OutputSettingModel(initData, appFuncCondition);
        this.BindingContext = _model;
    }

    public OutputSettingModel GetModelData()
    {
        // Hands out the result of Utility.DeepCopy on the model rather than the bound instance
        // itself.
        return Utility.DeepCopy(_model);
    }

    private async void btnMaterialListGet_Clicked(object sender, EventArgs e)
    {
        try
        {
            // The server address and port are read from preferences on each click, so preference
            // changes apply to the next fetch.
            string ipStr = DataManager.Instance.PreferenseSetting.IPAddress;
            int port = DataManager.Instance.PreferenseSetting.Port;

            // Returns an empty string on success, otherwise an error message. It starts as the
            // connection error, so an unparsable IP and a null reply both report a connection
            // failure.
            async Task<string> WaitMethod(string ip, int port)
            {
                string retMsg = Resouce.ErrMaterialServerConnect;

                if (IPAddress.TryParse(ip, out IPAddress? address))
                {
                    MaterialInfosWithDateTime? ret = await MaterialComm.GetMaterialList(address, port);
                    if (ret != null)
                    {
                        // A null or empty list reports "nothing found" and leaves any earlier
                        // MaterialInfos in place.
                        if (ret.MaterialInfoDataList == null || ret.MaterialInfoDataList.Count == 0)
                        {
                            retMsg = Resouce.ErrMaterialInfoNothing;
                        }
                        else
                        {                                
                            // Only a non-empty result replaces the shared list;
                            // DispUpdateForMaterialInfo compares its GetDateTime to decide whether
                            // to rebuild the choices.
                            DataManager.Instance.MaterialInfos = ret;
                            retMsg = string.Empty;
                        }
                    }
                }
                return retMsg;
            };

            MaterialCommPage dispPage = new MaterialCommPage(WaitMethod, ipStr, port);
            // The display is refreshed when the modal page unloads, so the pickers show whatever
            // the fetch stored.
            dispPage.Unloaded += (sender, e) =>
            {
                DispUpdateForMaterialInfo();
            };
            // Animation is off; this await covers only the push, not the server work.
            await this.Navigation.PushModalAsync(dispPage, false);

        }
        catch (Exception ex)
        {
            // The async void handler must not throw, so failures are logged instead.
            LogOut.Instance.LogError(ex);
        }

    }

    private void MaterialMediaPicker_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        try
        {
            // The thickness is cleared before anything else, so a thickness from the previous
            // media never stays selected.
            _model.MaterialThick = null;
            if(string.IsNullOrEmpty(_model.MaterialMedia))
            {
                // With no media chosen, the thickness choices are left as they are.
                return;
            }

            if (DataManager.Instance.MaterialInfos != null)
            {
                string selectMediaName = _model.MaterialMedia;
                // Keeps entries whose Name exactly equals the media, sorted by Thick ascending;
                // e.g. (A,3),(B,1),(A,1) with media A gives (A,1),(A,3).
                List<MaterialInfoData> thickList = DataManager.Instance.MaterialInfos.MaterialInfoDataList.Where(a => a.Name.Equals(selectMediaName))
                    .OrderBy(a => a.Thick)
                    .ToList();
                // The collection is cleared and refilled in place instead of replaced, so the
                // bound picker keeps its source.
                _model.ChoicesMaterialThick.Clear();
                foreach (MaterialInfoData thick in thickList)
                {
                    _model.ChoicesMaterialThick.Add(thick);
                }                    
            }            
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }
    }

    private async void MaterialThickPicker_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        try
        {
            if (string.IsNullOrEmpty(_model.MaterialMedia) ||
                _model.MaterialThick == null)
            {
                // Without a full selection the methods are dropped, and the refresh marks every
                // spot color with CutInfoNoMethod.
                DataManager.Instance.MaterialMethods = null;
                DispUpdateForCutCondition();
                return;
            }
            // The selection is captured now, so the closure sends the material chosen at event
            // time.
            MaterialInfoData selectedMaterialInfo = _model.MaterialThick!;

            string ipStr = DataManager.Instance.PreferenseSetting.IPAddress;
            int port = DataManager.Instance.PreferenseSetting.Port;

            async Task<string> WaitMethod(string ip, int port)
            {
                string retMsg = Resouce.ErrMaterialServerConnect;
                // Cleared before the request so a failed fetch shows no methods left from a
                // previous thickness.
                DataManager.Instance.MaterialMethods = null;
                if (IPAddress.TryParse(ip, out IPAddress? address))
                {
                    // Only Type, Name, Guid and Disctiption are copied into the request; Thick is
                    // not part of it.
                    OxfCmd_GetMaterialMethod sendData = new OxfCmd_GetMaterialMethod()
                    {
                        MaterialInfo = new MaterialInfoDataBase
                        {
                            Type = selectedMaterialInfo.Type,
                            Name = selectedMaterialInfo.Name,
                            Guid = selectedMaterialInfo.Guid,
                            Disctiption = selectedMaterialInfo.Disctiption
                        }
                    };

                    var ret = await MaterialComm.GetMaterialMethod(address, port, sendData);
                    if (ret != null)
                    {
                        // Any non-null reply counts as success, even if its MaterialMethodInfo is
                        // null.
                        DataManager.Instance.MaterialMethods = ret.MaterialMethodInfo;
                        retMsg = string.Empty;
                    }
                }
                return retMsg;               
            };

            var dispPage = new MaterialCommPage(WaitMethod, ipStr, port);
            dispPage.Unloaded += (sender, e) =>
            {
                DispUpdateForCutCondition();
            };            
            await this.Navigation.PushModalAsync(dispPage, false);
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }

    }

    private async void btnTonboSetting_Clicked(object sender, EventArgs e)
    {
        try
        {
            ColorData? data = _model.RegisterMarkColor;
            // Only the RGB color type opens the editor; other types ignore the click.
            if (data != null && data.Color == ColorType.RGB)
            {
                Color? result = await RGBSettingsPageAsync(_model.RegisterMarkColorRGB!);
                // The returned color replaces the model value.
                _model.RegisterMarkColorRGB = result;
            }
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }
    }

    private async void btnCodeSetting_Clicked(object sender, EventArgs e)
    {
        try
        {
            ColorData? data = _model.CodeColor;
            if (data != null && data.Color == ColorType.RGB)
            {
                Color? result = await RGBSettingsPageAsync(_model.CodeColorRGB!);
                _model.CodeColorRGB =  result;
            }
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }
    }


    //---------------------------------------------------
    // RGB設定画面入力待機処理
    //---------------------------------------------------
    private async Task<Color> RGBSettingsPageAsync(Color color)
    {
        //今のままではawaitで止まってしまうので
        TaskCompletionSource<Color> resultColor = new TaskCompletionSource<Color>();
        // The page gets the TaskCompletionSource and must complete it to return a color.
        RGBSettings page = new RGBSettings(color, resultColor);
        // A normal push, not modal; it returns once the page is shown.
        await this.Navigation.PushAsync(page);
        // Waits until the RGB page sets the result; if it never does, the caller stays suspended.
        return await resultColor.Task;

    }
    private void ContentView_Loaded(object sender, EventArgs e)
    {
        try
        {
            //---------------------------------------
            // 単位
            //---------------------------------------
            _model.DispUnit = UnitEnum.ToStr(DataManager.Instance.PreferenseSetting.Unit);

            // The material refresh runs before the cut-condition refresh, both from current shared
            // state, so a reloaded view shows data fetched earlier.
            DispUpdateForMaterialInfo();
            DispUpdateForCutCondition();
            
        }
        catch (Exception ex)
        {
            LogOut.Instance.LogError(ex);
        }

    }


    /// <summary>
    /// 材料データの取得結果に応じて、画面表示内容を更新する。
    /// </summary>
    private void DispUpdateForMaterialInfo()
    {

        // With no fetched list, the existing choices stay untouched.
        if (DataManager.Instance.MaterialInfos != null)
        {
            //---------------------------------
            // 更新日時の確認と、
            // 日時が異なる場合は、各材料にデータを更新
            //---------------------------------
            if (_model.MaterialGetDate != DataManager.Instance.MaterialInfos.GetDateTime)
            {
                // Selections are reset before their choice lists are cleared.
                _model.MaterialMedia = string.Empty;
                _model.MaterialThick = null;
                _model.ChoicesMaterialMedia.Clear();
                _model.ChoicesMaterialThick.Clear();

                if (DataManager.Instance.MaterialInfos != null)
                {
                    _model.MaterialGetDate = DataManager.Instance.MaterialInfos.GetDateTime;

                    // Distinct names keep first-seen order; e.g. A,B,A gives A,B.
                    List<string> mediaList = DataManager.Instance.MaterialInfos.MaterialInfoDataList
                                            .Select(a => a.Name)
                                            .Distinct()
                                            .ToList();
                    foreach (string media in mediaList)
                    {
                        _model.ChoicesMaterialMedia.Add(media);
                    }
                    _model.MaterialMedia = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// 加工切断条件(CutSave.json情報)の設定に応じて、画面表示内容を更新する
    /// </summary>
    private void DispUpdateForCutCondition()
    {
        // Without spot color data nothing in the list changes.
        if (DataManager.Instance.CutSpotColorDataJson != null)
        {
            CutSpotColorDataJson cutSpotColorData = DataManager.Instance.CutSpotColorDataJson;
            // Null when no methods were fetched, which sends every spot color to the no-method
            // branch.
            var materialMethods = DataManager.Instance.MaterialMethods?.MaterialMethodList;

            List<CutSpotColorData> dataList = new List<CutSpotColorData>();
            foreach (CutSpotColor spotColor in cutSpotColorData.CutSpotColors)
            {
                CutSpotColorData data = new CutSpotColorData();
                data.SpotName = spotColor.CutSpotColorName;
                data.DispColor = Utility.GetColor(spotColor.RVal, spotColor.GVal, spotColor.BVal);

                if (materialMethods != null)
                {
                    // A method matches when its Type equals the spot color name; with several
                    // matches, the first in list order is used.
                    var matchedMethods = materialMethods.Where(a => a.Type.Equals(spotColor.CutSpotColorName));
                    if (matchedMethods != null &&
                        matchedMethods.Count() > 0)
                    {
                        var selectMethod = matchedMethods.First();
                        data.Method = selectMethod.Type;
                        // The chosen method is also written back into the shared spot color entry,
                        // and null when none matched, so the JSON data follows the display.
                        spotColor.MaterialMethod = selectMethod;
                    }
                    else
                    {
                        data.Method = Resouce.CutInfoNoMethod;
                        spotColor.MaterialMethod = null;
                    }
                }
                else
                {
                    data.Method = Resouce.CutInfoNoMethod;
                    spotColor.MaterialMethod = null;
                }

                dataList.Add(data);

            }


            // The first fill adds every row. Later calls update existing rows in place by
            // SpotName, so new spot names are not added and unmatched rows keep their old values.
            if (_model.CutSpotColorData.Count == 0)
            { 
                foreach (CutSpotColorData item in dataList)
                {
                    _model.CutSpotColorData.Add(item);
                }
            }
            else
            {
                foreach (CutSpotColorData item in _model.CutSpotColorData)
                {
                    CutSpotColorData? data = dataList.Find(a => a.SpotName.Equals(item.SpotName));
                    if (data != null)
                    {
                        item.SpotName = data.SpotName;
                        item.DispColor = data.DispColor;
                        item.Method = data.Method;
                    }
                }
            }               
            
        }
    }

 }
