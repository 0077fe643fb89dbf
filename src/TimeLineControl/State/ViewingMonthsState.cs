/*
 * Timeline state that shows one year's items by month. The constructor builds its visualiser and
 * routes the visualiser's up and down actions to the owning control; drawing waits for the
 * visualiser's Loaded event. NavigateDown and NavigateUp replace the control's State with a days
 * or years state built from the current viewing date, and Dispose detaches the Loaded handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    public class ViewingMonthsState : BaseState, IState, IDisposable
    {
        TimeLineControl context;

        public ViewingMonthsState(TimeLineControl context, NavigateArgs args)
        {
            NavigateTo = args;
            this.context = context;
            StateVisualiser = new ViewingMonthsStateControl();
            StateVisualiser.CurrentViewingDate = NavigateTo.CurrentViewingDate;
            // The lambdas capture the constructor's context parameter, so they call whichever
            // control created this state.
            StateVisualiser.NavigateUpAction = () => { context.NavigateUp(); };
            StateVisualiser.NavigateDownAction = () => { context.NavigateDown(); };
            StateVisualiser.Parent = context;
            ((UserControl)StateVisualiser).Loaded += new RoutedEventHandler(ViewingMonthsState_Loaded);
        }

        /// <summary>
        /// Height and data template are read from the owning control only once loaded, so they
        /// reflect its values at that moment, not at construction.
        /// </summary>
        void ViewingMonthsState_Loaded(object sender, RoutedEventArgs e)
        {
            ((UserControl)StateVisualiser).Height = context.Height;
            StateVisualiser.ItemsDataTemplate = context.ItemsDataTemplate;
            StateVisualiser.ReDraw(TimeLineItems);
        }

        public override List<ITimeLineItem> TimeLineItems
        {
            get
            {
                // With no items on the control the visualiser receives null rather than an empty
                // list.
                if (context.TimeLineItems == null) return null;

                // Keeps only items in the viewed year, then sorts by ItemTime; viewing any date in
                // 2012 keeps items from 1 Jan and 1 Mar 2012 but drops 1999.
                return context.TimeLineItems.Where(tm => tm.ItemTime.Year == StateVisualiser.CurrentViewingDate.Year).ToList().SortList();
            }
        }

        public void NavigateDown(TimeLineControl context)
        {
            // The date is read from the state the control currently holds, which becomes the days
            // view's starting date.
            context.State = new ViewingDaysState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.DaysOfMonth));
        }

        public void NavigateUp(TimeLineControl context)
        {
            context.State = new ViewingYearsState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.YearsOfDecade));
        }

        /// <summary>
        /// A freshly created delegate still removes the one added in the constructor, because
        /// delegates compare equal by target and method.
        /// </summary>
        public void Dispose()
        {
            ((UserControl)StateVisualiser).Loaded -= new RoutedEventHandler(ViewingMonthsState_Loaded);
        }
    }
}
