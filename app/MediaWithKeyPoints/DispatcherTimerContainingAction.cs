/*
 * Extends DispatcherTimer so each timer instance can carry its own Action delegate.
 */
using System;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Media.Animation;

namespace MediaWithKeyPoints
{
    public class DispatcherTimerContainingAction : DispatcherTimer
    {
        /// <summary>
        /// Only stored here; this class never invokes it.
        /// </summary>
        public Action Action { get; set; }
    }
}
