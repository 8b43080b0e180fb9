/*
 * Shows a modal page that, once loaded, runs a supplied async operation with the stored IP and
 * port. If the operation returns a non-empty message or throws, it shows an alert, then always
 * pops itself without animation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using OptiScoutSettingTool.Common;
using WinRT;

namespace OptiScoutSettingTool;

public partial class MaterialCommPage : ContentPage
{
    private string _ip;
    private int _port;
    private Func<string, int, Task<string>> _func;

    public MaterialCommPage(Func<string, int, Task<string>> func, string ip, int port)
    {
        InitializeComponent();
        _func = func;
        _ip = ip;
        _port = port;
        this.Loaded += WaitingPage_Loaded;
    }

    private async void WaitingPage_Loaded(object? sender, EventArgs e)
    {
        var ret = false;
        string errMsg = string.Empty;
        try
        {
            errMsg = await _func.Invoke(_ip, _port);

            if (string.IsNullOrEmpty(errMsg))
            {
                ret = true;
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            // When the call throws, ret stays false and errMsg stays empty, so the alert appears
            // with no message text.
            if (!ret)
            {
                if (Application.Current?.MainPage != null)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", errMsg, OptiScoutSettingTool.Common.Resouce.ButtonOK);
                }
            }
            await this.Navigation.PopModalAsync(false);
        }
    }
}
