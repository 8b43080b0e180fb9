/*
 * Shell subclass whose constructor builds the navigation layout from its paired XAML markup.
 */
namespace OptiScoutSettingTool
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
