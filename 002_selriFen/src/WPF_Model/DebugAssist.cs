/*
 * Debug helpers for Unity containers. Contains checks whether a type is registered by scanning
 * Registrations in order. CheckIsMicrosoftUnityContainerCalling throws when it runs under Unity's
 * own code.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using Unity;

namespace selriFen.WPF_Model
{
    public static class ContainerExt
    {
        public static bool Contains<S>(this IUnityContainer this_)
        {
            var registrationsList = this_.Registrations;

            // Matches on RegisteredType only, so a registration under any name counts.
            IContainerRegistration result = registrationsList.FirstOrDefault(item => item.RegisteredType != null && item.RegisteredType == typeof(S));

            return result != null;
        }

        public static bool Contains(this IUnityContainer this_, Type type)
        {
            var registrationsList = this_.Registrations;

            IContainerRegistration result = registrationsList.FirstOrDefault(item => item.RegisteredType != null && item.RegisteredType == type);

            return result != null;
        }
    }


    public class DebugAssist
    {


        /// <summary>
        /// Throws InvalidOperationException if any frame on the current call stack comes from a
        /// module named Unity.Container.dll, so a constructor that calls it fails when Unity builds
        /// the object.
        /// </summary>
        public static void CheckIsMicrosoftUnityContainerCalling()
        {

            StackTrace st = new StackTrace();

            var callerNames = st.GetFrames().Select(x => x.GetMethod().Module.Name);

            foreach (var item in callerNames)
            {
                if (item == "Unity.Container.dll")
                {
                    throw new InvalidOperationException("This type shouldn\'t be constructed by unity container in BuildUp process.\nIt should be created in proper container\'s Register[xxx] method.");
                }
            }
        }
    }
}
