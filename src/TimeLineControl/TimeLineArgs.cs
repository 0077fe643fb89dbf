/*
 * Routed event data that carries one timeline item, which is fixed when the arguments are
 * constructed.
 */
using System.Windows;

namespace TimeLineControl
{
    public class TimeLineArgs : RoutedEventArgs
    {
        public TimeLineArgs(RoutedEvent routedEvent, ITimeLineItem sourceTimeLineItem)
            : base(routedEvent)
        {
            SourceTimeLineItem = sourceTimeLineItem;
        }

        public ITimeLineItem SourceTimeLineItem { get; private set; }
    }
}
