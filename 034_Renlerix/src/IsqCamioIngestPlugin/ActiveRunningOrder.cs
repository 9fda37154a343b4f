/*
 * Holds a running order's active flag, moniker and caption as plain settable properties.
 */
using System;
using System.Windows.Forms;

namespace IsqCamioIngestPlugin
{
    public class ActiveRunningOrder
    {
        public Boolean Active { get; set; }
        public String Moniker { get; set; }
        public String Caption { get; set; }
    }
}
