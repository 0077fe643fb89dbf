/*
 * Builds a breadcrumb row for the timeline's drill-down levels and lets a click jump straight back
 * to a higher level. Assigning NavigateArgs picks the level from its NavigateTo value and appends
 * to spBreadCrumb one button per higher level, ">" labels between them and a plain label for the
 * current level. Each button's click replaces Parent.State with a new state for that level, built
 * from the same CurrentViewingDate, so the date carries across the jump. Parent must be assigned
 * before any button is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    /// <summary>
    /// Interaction logic for BreadCrumb.xaml
    /// </summary>
    public partial class BreadCrumb : UserControl
    {

        /// <summary>
        /// Stays null until NavigateArgs is first assigned, and nothing is drawn before then.
        /// </summary>
        private NavigateArgs navigateArgs = null;

        /// <summary>
        /// The owning timeline whose State the crumb buttons replace; only this class reads it.
        /// </summary>
        public TimeLineControl Parent { private get; set; }

        public NavigateArgs NavigateArgs
        {
            get { return navigateArgs; }
            // Assigning a value immediately adds the crumbs for its level, so the value must not
            // be null.
            set
            {
                navigateArgs = value;
                WorkOutWhatToShow();
            }
        }

        public BreadCrumb()
        {
            InitializeComponent();
        }

        private void WorkOutWhatToShow()
        {
            switch (NavigateArgs.NavigateTo)
            {
                // Decades is the top level, so it gets no crumbs at all.
                case NavigatingToSource.Decades:
                    break;
                case NavigatingToSource.YearsOfDecade:
                    CreateCrumbForYears();
                    break;
                case NavigatingToSource.MonthsOfYear:
                    CreateCrumbForMonths();
                    break;
                case NavigatingToSource.DaysOfMonth:
                    CreateCrumbForDays();
                    break;
                case NavigatingToSource.SpecificDay:
                    CreateCrumbForSpecificDay();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each Show method keeps the current viewing date and changes only the level; for example,
        /// Years clicked from the Days view opens the years of the decade that holds that date.
        /// </summary>
        private void ShowDecades()
        {
            Parent.State = new ViewingDecadesState(Parent, new NavigateArgs(NavigateArgs.CurrentViewingDate, NavigatingToSource.Decades));
        }

        private void ShowYears()
        {
            Parent.State = new ViewingYearsState(Parent, new NavigateArgs(NavigateArgs.CurrentViewingDate, NavigatingToSource.YearsOfDecade));
        }

        private void ShowMonths()
        {
            Parent.State = new ViewingMonthsState(Parent, new NavigateArgs(NavigateArgs.CurrentViewingDate, NavigatingToSource.MonthsOfYear));
        }

        private void ShowDays()
        {
            Parent.State = new ViewingDaysState(Parent, new NavigateArgs(NavigateArgs.CurrentViewingDate, NavigatingToSource.DaysOfMonth));
        }

        /// <summary>
        /// Years view: a Decades button followed by the "Years" label.
        /// </summary>
        private void CreateCrumbForYears()
        {
			Button btnDecades = CreateCrumbButton("Decades", () => ShowDecades());
            spBreadCrumb.Children.Add(btnDecades);

            spBreadCrumb.Children.Add(CreateCrumbLabel("Years"));
        }

        private void CreateCrumbForMonths()
        {
            Button btnDecades = CreateCrumbButton("Decades", () => ShowDecades());
            spBreadCrumb.Children.Add(btnDecades);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            Button btnYears = CreateCrumbButton("Years", () => ShowYears());
            spBreadCrumb.Children.Add(btnYears);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            spBreadCrumb.Children.Add(CreateCrumbLabel("Months"));
        }

        /// <summary>
        /// Only levels above the current one become buttons: Decades &gt; Years &gt; Months &gt;
        /// and then the "Days" label.
        /// </summary>
        private void CreateCrumbForDays()
        {
            Button btnDecades = CreateCrumbButton("Decades", () => ShowDecades());
            spBreadCrumb.Children.Add(btnDecades);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            Button btnYears = CreateCrumbButton("Years", () => ShowYears());
            spBreadCrumb.Children.Add(btnYears);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            Button btnMonths = CreateCrumbButton("Months", () => ShowMonths());
            spBreadCrumb.Children.Add(btnMonths);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            spBreadCrumb.Children.Add(CreateCrumbLabel("Days"));
        }

        /// <summary>
        /// A specific day sits below Days, so every level from Decades to Days is clickable and the
        /// last crumb is the "Current" label.
        /// </summary>
        private void CreateCrumbForSpecificDay()
        {
            Button btnDecades = CreateCrumbButton("Decades", () => ShowDecades());
            spBreadCrumb.Children.Add(btnDecades);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            Button btnYears = CreateCrumbButton("Years", () => ShowYears());
            spBreadCrumb.Children.Add(btnYears);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            Button btnMonths = CreateCrumbButton("Months", () => ShowMonths());
            spBreadCrumb.Children.Add(btnMonths);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            Button btnDays = CreateCrumbButton("Days", () => ShowDays());
            spBreadCrumb.Children.Add(btnDays);
            spBreadCrumb.Children.Add(CreateCrumbLabel(">"));

            spBreadCrumb.Children.Add(CreateCrumbLabel("Current"));
        }

        /// <summary>
        /// The tooltip repeats the text and a click runs the given action; the as-cast leaves Style
        /// null if "crumbButton" is not in this control's resources.
        /// </summary>
        private Button CreateCrumbButton(string text, Action workToDo)
        {
            Button result = new Button { Content = text, ToolTip = text };
            result.Click +=  (s, e) => workToDo() ;
            result.Style = this.Resources["crumbButton"] as Style;

            return result;
        }

        /// <summary>
        /// Same pattern for non-clickable text, styled with "crumbLabel".
        /// </summary>
        private Label CreateCrumbLabel(string content)
        {
            return new Label { Content = content, Style = this.Resources["crumbLabel"] as Style };
        }
    }
}
