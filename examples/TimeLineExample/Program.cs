/*
 * Shows a window holding one TimeLineControl filled with twelve sample items, and shows a message
 * box with an item's text when that item is clicked. Main builds the items, creates the template
 * that displays each one, configures the control, attaches the click handler and then hands
 * control to the WPF message loop.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TimeLineControl;

namespace TimeLineExample
{
    /// <summary>
    /// Minimal item type for the sample: the timeline reads only Description and ItemTime.
    /// </summary>
    public class ExampleItem : ITimeLineItem
    {
        public string Description { get; set; }
        public DateTime ItemTime { get; set; }
    }

    /// <summary>
    /// [STAThread] on Main is required because WPF windows and controls must be created on a
    /// single-threaded apartment thread.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();

            // The last three entries fall on the same calendar day and differ only by hour. A
            // day-level grouping by year, month and day therefore puts all three in one group.
            var items = new ObservableCollection<ITimeLineItem>
            {
                new ExampleItem { Description = "First job", ItemTime = new DateTime(1998, 6, 1) },
                new ExampleItem { Description = "Moved house", ItemTime = new DateTime(1999, 3, 14) },
                new ExampleItem { Description = "New century", ItemTime = new DateTime(2000, 1, 1) },
                new ExampleItem { Description = "Second job", ItemTime = new DateTime(2003, 9, 1) },
                new ExampleItem { Description = "Holiday", ItemTime = new DateTime(2005, 7, 20) },
                new ExampleItem { Description = "Started course", ItemTime = new DateTime(2008, 2, 4) },
                new ExampleItem { Description = "Course exam", ItemTime = new DateTime(2008, 2, 25) },
                new ExampleItem { Description = "Course result", ItemTime = new DateTime(2008, 5, 10) },
                new ExampleItem { Description = "Team meeting", ItemTime = new DateTime(2008, 5, 12, 9, 0, 0) },
                new ExampleItem { Description = "Project review", ItemTime = new DateTime(2008, 5, 12, 11, 30, 0) },
                new ExampleItem { Description = "Release party", ItemTime = new DateTime(2008, 5, 12, 18, 0, 0) },
                new ExampleItem { Description = "Promotion", ItemTime = new DateTime(2009, 11, 30) }
            };

            // Builds the item template in code rather than XAML: each item is displayed as a
            // TextBlock whose Text is bound to that item's Description property.
            var description = new FrameworkElementFactory(typeof(TextBlock));
            description.SetBinding(TextBlock.TextProperty, new Binding("Description"));

            var timeLine = new TimeLineControl.TimeLineControl
            {
                Height = 300,
                ItemsDataTemplate = new DataTemplate { VisualTree = description },
                TimeLineItems = items
            };
            // The handler shows the clicked item's Description and does nothing when the event
            // carries no source item.
            timeLine.TimeLineItemClicked += (sender, e) =>
            {
                if (e.SourceTimeLineItem != null) MessageBox.Show(e.SourceTimeLineItem.Description);
            };

            // Run shows the window and blocks until the application shuts down, so nothing placed
            // after this line runs while the window is open.
            application.Run(new Window { Title = "TimeLineControl example", Width = 900, Height = 360, Content = timeLine });
        }
    }
}
