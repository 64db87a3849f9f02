/*
 * Data holder grouping a numeric status, an environment string and a StoreKitReceipt.
 */
using UnityEngine;


namespace Prime31
{
	public class StoreKitAppReceipt
	{
		public int status;
		public string environment;
		public StoreKitReceipt receipt;
	}
}
