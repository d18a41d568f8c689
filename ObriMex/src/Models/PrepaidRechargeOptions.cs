/*
 * Prepaid counterpart of PostpaidRechargeOptions, adding no members and delegating both
 * constructors to RechargeOptions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class PrepaidRechargeOptions : RechargeOptions
    {
        public PrepaidRechargeOptions() : base() {}

        public PrepaidRechargeOptions(IEnumerable<RechargeOption> options) : base(options) { }
    }
}
