/*
 * Unit tests pinning the date rules the views depend on: Decade numbering, days per month,
 * SortList ordering by ItemTime, DataHelper's decade years and its month names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TimeLineControl.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Minimal ITimeLineItem, so SortList can be tested without the control.
        /// </summary>
        private class Item : ITimeLineItem
        {
            public string Description { get; set; }
            public DateTime ItemTime { get; set; }
        }

        [Fact]
        public void DecadeEndsWithTheYearThatIsAMultipleOfTen()
        {
            // Boundaries: 2010 is the last year of decade 201 and 2011 starts decade 202.
            Assert.Equal(201, new DateTime(2001, 1, 1).Decade());
            Assert.Equal(201, new DateTime(2010, 12, 31).Decade());
            Assert.Equal(202, new DateTime(2011, 1, 1).Decade());
        }

        [Theory]
        [InlineData(2010, 4, 30)]
        [InlineData(2010, 12, 31)]
        [InlineData(2012, 2, 29)]
        [InlineData(2011, 2, 28)]
        public void DaysOfMonthCountsTheMonthsDays(int year, int month, int days)
        {
            // Day 15 exists in every month, so only year and month matter; 2012 checks a leap
            // February against 2011.
            Assert.Equal(days, new DateTime(year, month, 15).DaysOfMonth());
        }

        [Fact]
        public void SortListOrdersByItemTime()
        {
            // Items start out of order, and "b" differs from "c" in month and from "a" in year and
            // hour, so only a sort by full ItemTime yields a, b, c.
            var items = new List<ITimeLineItem>
            {
                new Item { Description = "c", ItemTime = new DateTime(2012, 3, 1) },
                new Item { Description = "a", ItemTime = new DateTime(1999, 1, 1) },
                new Item { Description = "b", ItemTime = new DateTime(2012, 1, 1, 10, 0, 0) }
            };

            Assert.Equal(new[] { "a", "b", "c" }, items.SortList().Select(i => i.Description));
        }

        [Fact]
        public void DecadesYearsAreTheTenYearsThatDecadePutsThere()
        {
            List<int> years = DataHelper.GetDecadesYearsForDecade(201);

            Assert.Equal(Enumerable.Range(2001, 10), years);
            // Round trip: every year the helper returns for decade 201 must map back to 201
            // through Decade.
            Assert.All(years, year => Assert.Equal(201, new DateTime(year, 1, 1).Decade()));
        }

        [Fact]
        public void NameOfMonthCountsFromJanuary()
        {
            // Months count from 1, and names are English because the invariant culture is used.
            Assert.Equal("January", DataHelper.GetNameOfMonth(1));
            Assert.Equal("December", DataHelper.GetNameOfMonth(12));
        }
    }
}
