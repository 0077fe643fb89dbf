/*
 * Timeline state that shows the items of a single day. Like the month view, it builds its
 * visualiser, routes the up action to the owning control, and draws once the visualiser is loaded.
 * There is no down target here: the down action is null and NavigateDown changes nothing. Up
 * navigation swaps the control's State for a days-of-month view at the same date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    public class ViewingSpecificDayState : BaseState, IState, IDisposable
    {
        TimeLineControl context;

        public ViewingSpecificDayState(TimeLineControl context, NavigateArgs args)
        {
            NavigateTo = args;
            this.context = context;
            StateVisualiser = new ViewingSpecificDayStateControl();
            StateVisualiser.CurrentViewingDate = NavigateTo.CurrentViewingDate;
            StateVisualiser.NavigateUpAction = () => { context.NavigateUp(); };
            // Null rather than a no-op, so the visualiser gets no down action to call.
            StateVisualiser.NavigateDownAction = null;
            StateVisualiser.Parent = context;
            ((UserControl)StateVisualiser).Loaded += new RoutedEventHandler(ViewingSpecificDayState_Loaded);
        }

        /// <summary>
        /// Sizing and the first draw use the owning control's height and template as they stand at
        /// load time.
        /// </summary>
        void ViewingSpecificDayState_Loaded(object sender, RoutedEventArgs e)
        {
            ((UserControl)StateVisualiser).Height = context.Height;
            StateVisualiser.ItemsDataTemplate = context.ItemsDataTemplate;
            StateVisualiser.ReDraw(TimeLineItems);
        }

        public override List<ITimeLineItem> TimeLineItems
        {
            get
            {
                if (context.TimeLineItems == null) return null;

                // Only the Date parts are compared, so an item at 10:00 on 1 Jan 2012 matches a
                // viewing date of 1 Jan 2012 at any hour.
                return context.TimeLineItems.Where(tm => tm.ItemTime.Date == StateVisualiser.CurrentViewingDate.Date).ToList().SortList();
            }
        }

        public void NavigateDown(TimeLineControl context)
        {

        }

        public void NavigateUp(TimeLineControl context)
        {
            // Builds the days view from the current state's viewing date, so the month shown is
            // the one containing this day.
            context.State = new ViewingDaysState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.DaysOfMonth));
        }

        public void Dispose()
        {
            ((UserControl)StateVisualiser).Loaded -= new RoutedEventHandler(ViewingSpecificDayState_Loaded);
        }
    }
}
