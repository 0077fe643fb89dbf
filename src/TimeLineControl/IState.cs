/*
 * Contracts between the timeline control, the state object for each zoom level and the control
 * that draws that level, plus the enum naming the levels from a single day up to decades.
 */
using System.Collections.Generic;
using System;
using System.Windows;
namespace TimeLineControl
{
    public interface IState
    {
        void NavigateDown(TimeLineControl context);
        void NavigateUp(TimeLineControl context);
        IStateControl StateVisualiser { get; }
        void Refresh();
    }

    public interface IStateControl
    {
        void ReDraw(List<ITimeLineItem> timeLineItems);

        /// <summary>
        /// Set-only: each state hands its view callbacks for moving between levels.
        /// </summary>
        Action NavigateUpAction { set; }
        Action NavigateDownAction { set; }

        TimeLineControl Parent { set; }

        DateTime CurrentViewingDate { get; set; }

        DataTemplate ItemsDataTemplate { get; set; }
    }

    public enum NavigatingToSource
    {
        SpecificDay,
        DaysOfMonth,
        MonthsOfYear,
        YearsOfDecade,
        Decades
    }
}
