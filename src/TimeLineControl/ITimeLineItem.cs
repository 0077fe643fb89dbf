/*
 * Minimal entry shape: a text and the time used to filter and sort it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TimeLineControl
{
    public interface ITimeLineItem
    {
        string Description { get; set; }
        DateTime ItemTime { get; set; }                
    }
}
