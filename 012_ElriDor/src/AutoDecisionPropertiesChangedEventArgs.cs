/*
 * Event arguments that carry an AutoDecisionProperties value, set once in the constructor and
 * read-only afterwards.
 */
using System;
using ServiceClientCommon;

namespace ElriDor
{
	[Serializable]
	internal class AutoDecisionPropertiesChangedEventArgs : EventArgs
	{
		public AutoDecisionPropertiesChangedEventArgs(AutoDecisionProperties properties)
		{
			AutoDecisionProperties = properties;
		}

		public AutoDecisionProperties AutoDecisionProperties
		{
			get; 
			private set;
		}
	}
}
