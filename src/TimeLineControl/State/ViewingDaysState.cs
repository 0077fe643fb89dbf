/*
 * State for the days-of-a-month level. It creates its drawing control and wires that control's up
 * and down callbacks back to the timeline. Once the control is loaded, it redraws the items from
 * the viewing date's month. Up leads to months and down to a single day, each as a new state built
 * from the date the shown control currently holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    public class ViewingDaysState : BaseState, IState, IDisposable
    {
        TimeLineControl context;

        public ViewingDaysState(TimeLineControl context, NavigateArgs args)
        {
			NavigateTo = args;
            this.context = context;
            StateVisualiser = new ViewingDaysStateControl();
            StateVisualiser.CurrentViewingDate = NavigateTo.CurrentViewingDate;
            // The callbacks go through the timeline, which forwards them to whichever state is
            // current at click time.
            StateVisualiser.NavigateUpAction = () => { context.NavigateUp(); };
            StateVisualiser.NavigateDownAction = () => { context.NavigateDown(); };
            StateVisualiser.Parent = context;
            ((UserControl)StateVisualiser).Loaded += new RoutedEventHandler(ViewingDaysState_Loaded);
        }

        /// <summary>
        /// Runs when WPF loads the control, which happens after the timeline has put it into
        /// transitionBox; only then are the height and template copied and the items drawn.
        /// </summary>
        void ViewingDaysState_Loaded(object sender, RoutedEventArgs e)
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
                DateTime dt = StateVisualiser.CurrentViewingDate;
                
                // Keeps items in the viewing date's year and month; ToList copies them before
                // SortList sorts in place, so the timeline's collection keeps its order.
                return context.TimeLineItems.Where( tm => tm.ItemTime.Year == dt.Year  && tm.ItemTime.Month == dt.Month).ToList().SortList();
            }
        }


        public void NavigateDown(TimeLineControl context)
        {
            context.State = new ViewingSpecificDayState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.SpecificDay));
        }


        public void NavigateUp(TimeLineControl context)
        {
            context.State = new ViewingMonthsState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.MonthsOfYear));
        }

        public void Dispose()
        {
            ((UserControl)StateVisualiser).Loaded -= new RoutedEventHandler(ViewingDaysState_Loaded);
        }
    }
}
