/*
 * Collects ITMParameterItem entries in insertion order, together with a SubmitUnits flag set at
 * construction.
 */
using System.Collections.Generic;
using ObriRio;

namespace DeviceControl
{
	public class ITMParameterCommando
	{
		public List<ITMParameterItem> Parameters { get; } = new List<ITMParameterItem>();
		public bool SubmitUnits;

		public ITMParameterCommando(bool submitUnits = false)
		{
			SubmitUnits = submitUnits;
		}

		public void AddParamter(ITMParameterItem item)
		{
			Parameters.Add(item);
		}
	}
}
