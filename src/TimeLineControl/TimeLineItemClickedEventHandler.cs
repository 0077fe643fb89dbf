/*
 * Handler signature for the timeline's item-click routed events; TimeLineArgs carries the clicked
 * item.
 */
using System.Windows;

namespace TimeLineControl
{
    public delegate void TimeLineItemClickedEventHandler(object sender, TimeLineArgs e);
}
