/*
 * State for the top, decades level. It is wired like the other levels but has no up callback, a
 * NavigateUp that does nothing, and draws all items rather than a filtered range. Down opens the
 * years of the decade that holds the shown control's date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    public class ViewingDecadesState : BaseState, IState, IDisposable
    {
        TimeLineControl context;

        public ViewingDecadesState(TimeLineControl context, NavigateArgs args)
        {
			NavigateTo = args;
            this.context = context;
            StateVisualiser = new ViewingDecadesStateControl();
            StateVisualiser.CurrentViewingDate = NavigateTo.CurrentViewingDate;
            // Null because nothing lies above decades.
            StateVisualiser.NavigateUpAction = null;
            StateVisualiser.NavigateDownAction = () => { context.NavigateDown(); };
            StateVisualiser.Parent = context;
            ((UserControl)StateVisualiser).Loaded += new RoutedEventHandler(ViewingDecadesState_Loaded);
        }

        void ViewingDecadesState_Loaded(object sender, RoutedEventArgs e)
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

                // Every item, copied by ToList so that sorting leaves the timeline's collection as
                // it is; null when the timeline has no collection.
                return context.TimeLineItems.ToList().SortList();
            }
        }


        public void NavigateDown(TimeLineControl context)
        {
            context.State = new ViewingYearsState(context, new NavigateArgs(context.State.StateVisualiser.CurrentViewingDate, NavigatingToSource.YearsOfDecade));
        }


        public void NavigateUp(TimeLineControl context)
        {

        }

        /// <summary>
        /// A new delegate over the same method and instance matches the one added in the
        /// constructor, so this detaches the Loaded handler.
        /// </summary>
        public void Dispose()
        {
            ((UserControl)StateVisualiser).Loaded -= new RoutedEventHandler(ViewingDecadesState_Loaded);
        }
    }
}
