/*
 * MAUI application whose single window hosts an AppShell, created after the XAML components are
 * initialized.
 */
namespace OptiScoutSettingTool;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();
    }

    /// <summary>
    /// ウィンドウ作成
    /// </summary>
    protected override Window CreateWindow(IActivationState? activationState)
    {
        return new Window(new AppShell());
    }
}
