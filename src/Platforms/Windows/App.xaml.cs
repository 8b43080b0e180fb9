/*
 * Windows application that initializes its XAML and delegates app creation to
 * MauiProgram.CreateMauiApp.
 */
namespace OptiScoutSettingTool.WinUI;

/// <summary>
/// Windowsアプリ
/// </summary>
public partial class App : MauiWinUIApplication
{
    public App()
    {
        this.InitializeComponent();
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
