/*
 * Recharge option list of the postpaid kind; both constructors pass straight through to
 * RechargeOptions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class PostpaidRechargeOptions : RechargeOptions
    {
        public PostpaidRechargeOptions() : base() { }

        public PostpaidRechargeOptions(IEnumerable<RechargeOption> options) : base(options) { }
    }
}
