/*
 * Shows a single day by building a SpecificDayView for CurrentViewingDate inside a state control.
 * Given a non-null list, ReDraw clears the grid and rebuilds the breadcrumb with a specific-day
 * source. It then shows the date as the heading and adds a new view that draws once loaded. Only
 * upward navigation is offered here, through NavigateUpAction, which the owner must set before the
 * up button is clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl {
    public partial class ViewingSpecificDayStateControl : UserControl, IStateControl
    {
        public static readonly DependencyProperty ItemsDataTemplateProperty =            DependencyProperty.Register("ItemsDataTemplate", typeof(DataTemplate), typeof(ViewingSpecificDayStateControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsDataTemplateChanged)));
        public Action NavigateUpAction { get; set; }
        public Action NavigateDownAction { get; set; }
        public DateTime CurrentViewingDate { get; set; }
        /// <summary>
        /// Only this control reads Parent, passing it to each new breadcrumb.
        /// </summary>
        public TimeLineControl Parent { private get; set; }

        public ViewingSpecificDayStateControl() {
            InitializeComponent();
        }

        public DataTemplate ItemsDataTemplate {
            get { return (DataTemplate)this.GetValue(ItemsDataTemplateProperty); }
            set { this.SetValue(ItemsDataTemplateProperty, value); }
        }
        private static void OnItemsDataTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { }

        public void ReDraw(List<ITimeLineItem> timeLineItems) {
            // A null list leaves whatever was drawn before untouched.
            if (timeLineItems != null) {
                this.grid.Children.Clear();
                this.grid.Height = this.Height - 50;
                this.CreateBreadCrumb();
                // ToShortDateString uses the current culture's short date format.
                this.lblDetails.Content = this.CurrentViewingDate.ToShortDateString();

                var dv = new SpecificDayView {
                    ItemsDataTemplate = this.ItemsDataTemplate,
                    Height = this.Height - this.spButtons.Height,
                    Width = this.grid.Width,
                    CurrentViewingDate = this.CurrentViewingDate,
                    TimeLineItems = timeLineItems
                };

                // Drawing waits until the view has been loaded into the grid.
                dv.Loaded += (s, e) => dv.Draw();
                this.grid.Children.Add(dv);
            }
        }
        private void NavigateUp_Click(object sender, RoutedEventArgs e) {
            this.NavigateUpAction.Invoke();
        }

        private void CreateBreadCrumb() {
            this.breadCrumbContainer.Children.Clear();
            var breadCrumb = new BreadCrumb() {
                Parent = this.Parent,
                NavigateArgs = new NavigateArgs(this.CurrentViewingDate, NavigatingToSource.SpecificDay),
            };
            this.breadCrumbContainer.Children.Add(breadCrumb);
        }
    }
}
