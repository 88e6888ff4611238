/*
 * Carries one boolean ad outcome through the static events that Vungle raises.
 */
using System;

public class ADEventArgs : EventArgs
{
		public ADEventArgs(bool result)
		{
				this.Result = result;
		}

		public bool Result { get; private set; }
}
