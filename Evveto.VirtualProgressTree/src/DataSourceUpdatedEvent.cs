/*
 * Event data that carries one ProgressItem to the handlers of an event; the item is set when the
 * object is built, and the public setter lets it be replaced later.
 */
using System;

namespace Evveto.VirtualProgressTree
{
    /// <summary>
    /// Data source updated event data.
    /// </summary>
    public class DataSourceUpdatedEvent : EventArgs
    {
        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="progressItem"></param>
        public DataSourceUpdatedEvent(ProgressItem progressItem)
        {
            ProgressItem = progressItem;
        }

        /// <summary>
        /// ProgressItem created.
        /// </summary>
        public ProgressItem ProgressItem { get; set; }
    }

}
