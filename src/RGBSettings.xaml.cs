/*
 * Lets the user edit a color as three 0–255 integer entries and returns the result through a
 * TaskCompletionSource that the caller supplies and awaits. OK validates the entries and completes
 * it with the new color, while Cancel completes it with the starting color, and the page then pops
 * itself.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OptiScoutSettingTool.Common;
using System;
using System.Threading.Tasks;

namespace OptiScoutSettingTool;

public partial class RGBSettings : ContentPage
{
    Color _color;
    private readonly TaskCompletionSource<Color> _resultColor;
    public RGBSettings(Color color, TaskCompletionSource<Color> resultColor)
    {
        InitializeComponent();

        _color = color;
        // Channels are scaled from 0–1 to whole numbers, so 0.5 becomes 127.5 and rounds to 128.
        entR.Text = Math.Round(color.Red * 255).ToString();
        entG.Text = Math.Round(color.Green * 255).ToString();
        entB.Text = Math.Round(color.Blue * 255).ToString();

        _resultColor = resultColor;
    }

    /// <summary>
    /// OKボタン押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void btnOK_Clicked(object sender, EventArgs e)
    {
        int r, g, b;

        if (int.TryParse(entR.Text, out r)
         && int.TryParse(entG.Text, out g)
         && int.TryParse(entB.Text, out b))
        {
            if (0 <= r && r <= 255
                && 0 <= g && g <= 255
                && 0 <= b && b <= 255)
            {
                // Only the first completion counts, so if the source is already completed the page
                // stays open.
                if (_resultColor.TrySetResult(Color.FromRgb(r, g, b)))
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                // Reached when all three entries parse but one is out of range, such as 300 or -1.
                await DisplayAlert("Error", Resouce.ErrRGBSetting1, Resouce.ButtonOK);
            }
        }
        else
        {
            await DisplayAlert("Error", Resouce.ErrRGBSetting2, Resouce.ButtonOK);
        }
    }

    /// <summary>
    /// キャンセルボタン押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void btnCancel_Clicked(object sender, EventArgs e)
    {
        // Pops even if the source was already completed.
        _resultColor.TrySetResult(_color);
        await Navigation.PopAsync();
    }
}
