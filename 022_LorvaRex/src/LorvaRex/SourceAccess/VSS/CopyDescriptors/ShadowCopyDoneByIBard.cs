/*
 * Carries the identifier of one shadow copy as a settable property.
 */
using System;

namespace LorvaRex.SourceAccess.VSS.CopyDescriptors
{
	public class ShadowCopyDoneByIBard
	{
		private Guid shadowCopyId;

		public Guid ShadowCopyId
		{
			get
			{
				return this.shadowCopyId;
			}
			set
			{
				this.shadowCopyId = value;
			}
		}
	}
}
