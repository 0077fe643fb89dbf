/*
 * Carries the date a view picked when it raises ViewDateEvent toward its state control.
 */
using System;

namespace TimeLineControl {
    public class DateEventArgs : EventArgs
    {
        public DateTime CurrentViewingDate { get; private set; }
        public DateEventArgs(DateTime currentViewingDate) {
            CurrentViewingDate = currentViewingDate;
        }
    }
}
