/*
 * Gets balance data for a line through the cache-then-refresh flow of BaseManager. It also turns a
 * BalanceDetails response into widgets for display. Data, calls and SMS widgets are built from the
 * bond groups whose name matches the section label. The main balance widget is built from the
 * purse groups. In both cases group children are matched to detail entries by type or id. Visible
 * entries become items with a shortened due date, and children flagged total add their numeric
 * balance to TotalAmount.
 */
using ObriMex.Models;
using ObriMex.Services;
using ObriMex.Utils;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ObriMex.Managers
{
    public class BalanceManager : BaseManager, IBalanceManager
    {
        private readonly IBalanceService balanceService;

        public BalanceManager(IBalanceService balanceService, ICacheManager cacheManager) : base(cacheManager)
        {
            this.balanceService = balanceService;
        }

        public async Task<Result<Balance>> GetBalanceAsync(string mobilePhone, Func<Result<Balance>, Exception, Task> onUpdate)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            // No policy is passed, so the Always default of GetFromCacheAsync applies. The cached
            // value is returned at once and onUpdate later receives the refreshed balance or the
            // error.
            return await GetFromCacheAsync(async () => await balanceService.GetBalanceAsync(mobilePhone), onUpdate);
        }

        public async Task<Result<BalanceDetails>> GetBalanceDetailsAsync(string mobilePhone, Func<Result<BalanceDetails>, Exception, Task> onUpdate)
        {
            Validator.Check(PhoneNumber.IsCybeno(mobilePhone), "Número de teléfono inválido. Verificá que esté bien.");
            // Neither call passes a cache key, so both use the cache manager's handling of a null
            // key.
            return await GetFromCacheAsync(async () => await balanceService.GetBalanceDetailsAsync(mobilePhone), onUpdate, ServiceRequest.Always);
        }

        /// <summary>
        /// Returns null only for null data. Otherwise it returns a widget, which is empty when no
        /// visible data group exists.
        /// </summary>
        public BalanceDetailsWidget GetBalanceDetails_GetDataBalance(BalanceDetails data)
        {
            BalanceDetailsWidget itemResult = null;
            if (data != null)
            {
                itemResult = new BalanceDetailsWidget();
                FillWidgetItems(data, itemResult, "Saldo de datos");
            }
            return itemResult;
        }

        public BalanceDetailsWidget GetBalanceDetails_GetCallBalance(BalanceDetails data)
        {
            BalanceDetailsWidget itemResult = null;
            if (data != null)
            {
                itemResult = new BalanceDetailsWidget();
                FillWidgetItems(data, itemResult, "Llamadas");
            }
            return itemResult; 
        }

        public BalanceDetailsWidget GetBalanceDetails_GetSmsBalance(BalanceDetails data)
        {
            BalanceDetailsWidget itemResult = null;
            if (data != null)
            {
                itemResult = new BalanceDetailsWidget();
                FillWidgetItems(data, itemResult, "SMS");
            }
            return itemResult;
        }

        /// <summary>
        /// The section text must equal a group's name exactly, so renaming a group on the server
        /// silently gives an empty widget.
        /// </summary>
        private static void FillWidgetItems(BalanceDetails data, BalanceDetailsWidget item, string section)
        {
            if (data?.addedBonds != null)
            {
                // SingleOrDefault throws when more than one visible group has the same name.
                var result = data.addedBonds.SingleOrDefault(b => b.name == section && b.visible);
                if (result != null)
                {
                    result.childrenBonds.ToList().ForEach(bh =>
                    {
                        if (bh != null)
                        {
                            // Each child is linked to its bond by bondType. Hidden or missing
                            // bonds are skipped, and duplicate bondTypes make SingleOrDefault
                            // throw.
                            var bond = data.bonds.SingleOrDefault(b => b.bondType == bh.bondType);
                            if (bond != null && bond.visible)
                            {
                                // Colons are removed from the name, so a label such as "Datos:"
                                // shows as "Datos".
                                var name = bond.name.Replace(":", "");
                                string dueDate = string.Empty;
                                // A due date containing "fin" loses its "vto. " prefix and all
                                // periods, so "vto. fin." becomes "fin".
                                if (bond.dueDate_h.Contains("fin"))
                                {
                                    dueDate = bond.dueDate_h.Replace("vto. ", "").Replace(".", "");
                                }
                                else
                                {
                                    // Any other due date keeps only the text before the first
                                    // space, so "abc def" gives "abc".
                                    dueDate = bond.dueDate_h.Split(' ')[0];
                                }

                                item.Items.Add(new BalanceDetailsItem
                                {
                                    Name = name,
                                    Val = bond.balance_h,
                                    DueDate = dueDate
                                });

                                // Every visible bond is listed, but only children flagged total
                                // count toward TotalAmount. For example, balances of 100 (total)
                                // and 50 (not total) add 100.
                                if (bh.total)
                                {
                                    item.TotalAmount += bond.balance;
                                }
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Returns null when there are no purse groups. The widget may be empty if no group or
        /// purse is visible.
        /// </summary>
        public BalanceDetailsWidget GetBalanceDetails_GetMainBalance(BalanceDetails data)
        {
            BalanceDetailsWidget item = null;
            if (data?.addedPurses != null)
            {
                item = new BalanceDetailsWidget();
                // Children of all visible purse groups are combined, unlike the bond sections,
                // which use a single named group.
                var result = data.addedPurses.FindAll(p => p.visible).Select(ma => ma.childrenPurses);
                if (result != null)
                {
                    result.ToList().ForEach(mh =>
                    {
                        mh.ToList().ForEach(h =>
                        {
                            if (h != null)
                            {
                                // Purses are linked by id. Duplicate ids make SingleOrDefault
                                // throw.
                                var purse = data.purses.SingleOrDefault(m => m.id == h.id);
                                if (purse != null && purse.visible)
                                {
                                    string dueDate = string.Empty;
                                    if (purse.dueDate_h.Contains("fin"))
                                    {
                                        dueDate = purse.dueDate_h.Replace("vto. ", "").Replace(".", "");
                                    }
                                    else
                                    {
                                        dueDate = purse.dueDate_h.Split(' ')[0];
                                    }

                                    item.Items.Add(new BalanceDetailsItem
                                    {
                                        Name = purse.description,
                                        Val = "$" + purse.balance.ToString(),
                                        DueDate = dueDate
                                    });

                                    if (h.total)
                                    {
                                        item.TotalAmount += purse.balance;
                                    }
                                }
                            }
                        });
                    });
                }
            }
            return item;
        }
    }
}
