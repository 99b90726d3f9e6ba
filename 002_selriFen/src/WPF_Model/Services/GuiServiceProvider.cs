/*
 * A remotable object whose GuiProvider property returns a process-wide static field, so each
 * remote caller gets whatever that field holds at the moment of the call.
 */
using System;
using JalraNia.HighLevelLogic.GUI;
using Utils;
using Utils.Helpers;

namespace selriFen.WPF_Model.Services
{
    public class GuiServiceProvider : MarshalByRefObject, IGuiServiceProvider
    {
        public static string HostAddress;
        public static IGuiProvider CurrentGuiProvider;

        public IGuiProvider GuiProvider
        {
            get { return CurrentGuiProvider; }
        }
    }
}
