/*
 * Redirects selected serialized type names to current types during deserialization, so records
 * whose types were renamed or moved still load; other names resolve through the recorded assembly.
 */
using System;
using System.Runtime.Serialization;

namespace CrashRecovery
{
    class PInfoSerialization : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == "JalvoMex.SynchronizationAttemptForRecovery")
                return Type.GetType("JalvoMex.ObserversCommon.SynchronizationAttemptForRecovery, IBardBGSynchrManagement");
            if (typeName == "RalvoRix.Paths.IBardLocalPath")
                return Type.GetType("RalvoRix.Paths.LocalPaths.MountedLocalPath, RalvoRix");
            if (typeName == "JalvoMex.PassiveObservers.QuickFSTree")
                return Type.GetType("UsnJorunalReader.Exceptions.QuickFSTree, IBardBGSynchrManagement");
            // Catches names that only embed the old type, such as generic arguments, by replacing
            // it as text.
            if (typeName.Contains("JalvoMex.PassiveObservers.QuickFSTree"))
                return Type.GetType(typeName.Replace("JalvoMex.PassiveObservers.QuickFSTree", "UsnJorunalReader.Exceptions.QuickFSTree"));
            
            return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));

        }
    }
}
