/*
 * Attached boolean property that, when set to true on a Hyperlink, subscribes a handler to its
 * MouseLeftButtonDown event, which runs the hyperlink's Command with its CommandParameter. Setting
 * it back to false removes that handler. The change callback ignores elements that are not
 * Hyperlinks.
 */
using System.Windows;
using System.Windows.Documents;

namespace Telerik.VSX.ErrorReporting.Behaviors
{
  public static class HyperlinkCommandBehavior
  {
    public static readonly DependencyProperty ExecuteCommandOnClickProperty =
        DependencyProperty.RegisterAttached("ExecuteCommandOnClick", typeof(bool), typeof(HyperlinkCommandBehavior),
            new PropertyMetadata(false, OnPropertyChangedCallback));

    public static bool GetExecuteCommandOnClick(DependencyObject obj)
    {
      return (bool)obj.GetValue(ExecuteCommandOnClickProperty);
    }

    public static void SetExecuteCommandOnClick(DependencyObject obj, bool value)
    {
      obj.SetValue(ExecuteCommandOnClickProperty, value);
    }

    private static void OnHyperlinkClick(object sender, RoutedEventArgs e)
    {
      Hyperlink hyperlink = sender as Hyperlink;
      // Clicks on a hyperlink with no bound command are ignored instead of failing.
      if (hyperlink == null || hyperlink.Command == null)
      {
        return;
      }

      hyperlink.Command.Execute(hyperlink.CommandParameter);
    }

    private static void OnPropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
      Hyperlink hyperlink = dependencyObject as Hyperlink;
      if (hyperlink == null)
      {
        return;
      }

      // WPF only calls this callback when the value actually changes, so setting true twice does
      // not attach the handler twice.
      if ((bool)e.NewValue)
      {
        hyperlink.MouseLeftButtonDown += OnHyperlinkClick;
      }
      else
      {
        hyperlink.MouseLeftButtonDown -= OnHyperlinkClick;
      }
    }
  }
}
