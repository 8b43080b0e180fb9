/*
 * Entry behavior that accepts only text that parses as an int, or empty text, by subscribing to
 * TextChanged while attached and unsubscribing when detached.
 */
namespace OptiScoutSettingTool;

/// <summary>
/// 整数入力制限(整数または空のみ入力可)
/// </summary>
public class IntValidationBehavior : Behavior<Entry>
{
    protected override void OnAttachedTo(Entry entry)
    {
        base.OnAttachedTo(entry);
        entry.TextChanged += Entry_TextChanged;
    }

    protected override void OnDetachingFrom(Entry entry)
    {
        entry.TextChanged -= Entry_TextChanged;
        base.OnDetachingFrom(entry);
    }

    private void Entry_TextChanged(object? sender, TextChangedEventArgs e)
    {
        if (sender is Entry entry && !string.IsNullOrEmpty(e.NewTextValue) && !int.TryParse(e.NewTextValue, out _))
        {
            // The rejected edit is undone by restoring the previous text. For example, typing
            // "12a" restores "12", and a lone "-" also fails int.TryParse and is rejected.
            entry.Text = e.OldTextValue;
        }
    }
}
