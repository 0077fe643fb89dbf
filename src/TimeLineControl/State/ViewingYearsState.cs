/*
 * State for the years-of-a-decade level, plus the NavigateArgs type that every level's state is
 * built from. Its control is wired like the other levels, and on load it draws the items whose
 * decade matches the viewing date's. Up returns to decades and down goes to months, each carrying
 * the date the shown control now holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    public class ViewingYearsState : BaseState, IState, IDisposable
    {
        TimeLineControl context;

        public ViewingYearsState(TimeLineControl context, NavigateArgs args)
        {
			NavigateTo = args;
            this.context = context;
            StateVisualiser = new ViewingYearsStateControl();
            StateVisualiser.CurrentViewingDate = NavigateTo.CurrentViewingDate;
            StateVisualiser.NavigateUpAction = () => { context.NavigateUp(); };
            StateVisualiser.NavigateDownAction = () => { context.NavigateDown(); };
            StateVisualiser.Parent = context;
            ((UserControl)StateVisualiser).Loaded += new RoutedEventHandler(ViewingYearsState_Loaded);
        }

        void ViewingYearsState_Loaded(object sender, RoutedEventArgs e)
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

                // Uses the Decade extension, so a viewing year of 2000 shows the items from 1991
                // to 2000, sorted by time on a copy.
                return context.TimeLineItems.Where(tm => tm.ItemTime.Decade() == StateVisualiser.CurrentViewingDate.Decade()).ToList().SortList() ;
            }
        }


        public void NavigateDown(TimeLineControl context)
        {
            // The date comes from context.State's control rather than from NavigateTo, so the
            // months view opens on whatever date that control holds now.
            context.State = new ViewingMonthsState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.MonthsOfYear));
        }


        public void NavigateUp(TimeLineControl context)
        {
            context.State = new ViewingDecadesState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.Decades));
        }
        public void Dispose()
        {
            ((UserControl)StateVisualiser).Loaded -= new RoutedEventHandler(ViewingYearsState_Loaded);
        }
    }

    /// <summary>
    /// Pairs a viewing date with the level being opened; BreadCrumb switches on NavigateTo to
    /// choose its crumbs.
    /// </summary>
    public class NavigateArgs
    {
        public NavigateArgs(DateTime currentViewingDate, NavigatingToSource navigateTo)
        {
            CurrentViewingDate = currentViewingDate;
            NavigateTo = navigateTo;
        }

		public DateTime CurrentViewingDate { get; set; }		

        public NavigatingToSource NavigateTo { get; set; }
    }
}
