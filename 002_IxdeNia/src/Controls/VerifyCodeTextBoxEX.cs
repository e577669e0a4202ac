/*
 * Extends a WPF text box with two dependency properties, a command and a boolean switch. Both are
 * registered in the static constructor and exposed through wrappers that only call GetValue and
 * SetValue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxdeNia.Controls;

public class VerifyCodeTextBoxEX : TextBox
{
    public static readonly DependencyProperty CodeCmdProperty;

    public static readonly DependencyProperty IsEnabledLinkProperty;

    /// <summary>
    /// Defaults to null, so no command is attached until one is bound or set.
    /// </summary>
    public ICommand CodeCmd
    {
        get
        {
            return (ICommand)GetValue(CodeCmdProperty);
        }
        set
        {
            SetValue(CodeCmdProperty, value);
        }
    }

    /// <summary>
    /// Starts as true, so the switch stays on unless a binding or style turns it off.
    /// </summary>
    public bool IsEnabledLink
    {
        get
        {
            return (bool)GetValue(IsEnabledLinkProperty);
        }
        set
        {
            SetValue(IsEnabledLinkProperty, value);
        }
    }

    public VerifyCodeTextBoxEX()
    {
    }

    static VerifyCodeTextBoxEX()
    {
        CodeCmdProperty = DependencyProperty.Register("CodeCmd", typeof(ICommand), typeof(VerifyCodeTextBoxEX), new PropertyMetadata(null));
        IsEnabledLinkProperty = DependencyProperty.Register("IsEnabledLink", typeof(bool), typeof(VerifyCodeTextBoxEX), new PropertyMetadata(true));
    }
}
