/*
 * Shows the months of the year in CurrentViewingDate. ReDraw rebuilds the breadcrumb, sets the
 * header label to the year and places one MonthView in the grid. That MonthView receives the
 * supplied items and the current date. Picking a date in the MonthView stores it and invokes
 * NavigateDownAction, and the up button invokes NavigateUpAction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl {
    public partial class ViewingMonthsStateControl : UserControl, IStateControl
    {
        public static readonly DependencyProperty ItemsDataTemplateProperty =            DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(ViewingMonthsStateControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));
        public Action NavigateUpAction { get; set; }
        public Action NavigateDownAction { get; set; }
        public DateTime CurrentViewingDate { get; set; }
        public TimeLineControl Parent { private get; set; }

        public ViewingMonthsStateControl() {
            InitializeComponent();
        }
        public DataTemplate ItemsDataTemplate {
            get { return (DataTemplate)this.GetValue(ItemsDataTemplateProperty); }
            set { this.SetValue(ItemsDataTemplateProperty, value); }
        }
        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        /// <summary>
        /// A null list leaves everything unchanged. Otherwise the grid is cleared and sized to 50
        /// less than this control's Height, so Height needs a value before this call.
        /// </summary>
        public void ReDraw(List<ITimeLineItem> timeLineItems) {
            if (timeLineItems != null) {
                this.CreateBreadCrumb();
                this.grid.Children.Clear();
                this.grid.Height = this.Height - 50;
                this.lblDetails.Content = this.CurrentViewingDate.Year;

                // The MonthView gets the full item list and the current date. It draws once it has
                // loaded, so layout is complete by then.
                var mv = new MonthView {
                    ItemsDataTemplate = this.ItemsDataTemplate,
                    Height = this.Height - this.spButtons.Height,
                    CurrentViewingDate = this.CurrentViewingDate,
                    TimeLineItems = timeLineItems
                };
                mv.ViewDateEvent += this.mv_ViewDateEvent;
                mv.Loaded += (s, e) => mv.Draw();
                this.grid.Children.Add(mv);
            }
        }
        /// <summary>
        /// The date is stored before NavigateDownAction runs, so it is already current when the
        /// action is invoked.
        /// </summary>
        private void mv_ViewDateEvent(object sender, DateEventArgs e) {
            this.CurrentViewingDate = e.CurrentViewingDate;
            this.NavigateDownAction.Invoke();
        }
        private void NavigateUp_Click(object sender, RoutedEventArgs e) {
            this.NavigateUpAction.Invoke();
        }

        /// <summary>
        /// Replaces any earlier breadcrumb with one built from the current date and the
        /// MonthsOfYear source.
        /// </summary>
        private void CreateBreadCrumb() {
            this.breadCrumbContainer.Children.Clear();
            var breadCrumb = new BreadCrumb() {
                Parent = this.Parent,
                NavigateArgs = new NavigateArgs(this.CurrentViewingDate, NavigatingToSource.MonthsOfYear),
            };
            this.breadCrumbContainer.Children.Add(breadCrumb);
        }
    }
}
