/*
 * Singleton manager for customer records, read from the device file metaCustomers.xml only.
 */
using UnityEngine;
using Talbedex;

namespace MetaFiz
{
    public class MetaCustomerManager : MetaManager<MetaCustomer>
    {
        protected MetaCustomerManager() { }
        private static MetaCustomerManager _sInstance = new MetaCustomerManager();
        public static MetaCustomerManager Instance { get { return _sInstance; } }
        public override bool LoadsFromDeviceOnly() { return true; }
        public override string GetFilename() { return "metaCustomers.xml"; }
    }
}
