/*
 * Observable row for the cut condition list. The toolkit generator turns each private field into a
 * notifying property: SpotName, DispColor and Method.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Graphics;

namespace OptiScoutSettingTool.ViewModel
{
    /// <summary>
    /// カット条件一覧の1行(スポットカラーと割り当てたカット方法)
    /// </summary>
    public partial class CutSpotColorData : ObservableObject
    {
        [ObservableProperty]
        private string spotName = string.Empty;

        [ObservableProperty]
        private Color dispColor = Colors.Black;

        [ObservableProperty]
        private string method = string.Empty;
    }
}
