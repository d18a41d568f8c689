/*
 * Declares the data models for a balance response. Balance and BalanceDetails derive from
 * EntityBase, and BalanceDetails and its nested classes use JsonProperty attributes to bind
 * Newtonsoft.Json keys to differently named properties. BalanceDetailsItem and
 * BalanceDetailsWidget are view models with value equality, so two widgets built from the same
 * figures compare equal. The nested types follow one response shape: a client, lists of purses and
 * bonds, and aggregated purses and bonds that point to their children by id or by bond type.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ObriMex.Models
{
    /// <summary>
    /// Holds two numeric figures read from keys whose names differ from the property names;
    /// deriving from EntityBase meets the constraint that Database&lt;T&gt; requires.
    /// </summary>
    public class Balance : EntityBase
    {
        [JsonProperty("Saldo")]
        public double Cash { get; set; }
        [JsonProperty("Datos")]
        public double Data { get; set; }
    }

    

    /// <summary>
    /// One row of a balance breakdown; all three values are held and compared as text.
    /// </summary>
    public class BalanceDetailsItem
    {
        public string Name { get; set; }

        public string Val { get; set; }

        public string DueDate { get; set; }

        /// <summary>
        /// Uses string.Equals, which is ordinal, after mapping null to empty, so a null Name equals
        /// an empty Name. The direct cast means obj must be a BalanceDetailsItem.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            BalanceDetailsItem details = (BalanceDetailsItem)obj;

            return (Name??"").Equals(details.Name ?? "")
                && (Val??"").Equals(details.Val ?? "")
                && (DueDate ?? "").Equals(details.DueDate ?? "");
        }

        /// <summary>
        /// Combines the three field hashes by repeated multiply-and-add; the int arithmetic wraps
        /// silently under C#'s default unchecked context instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1330058059;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Val);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.DueDate);
            return hashCode;
        }
    }

    /// <summary>
    /// Holds a total plus its breakdown rows; Items is an ObservableCollection, so bound views are
    /// notified when rows are added or removed.
    /// </summary>
    public class BalanceDetailsWidget
    {
        public double TotalAmount { get; set; }
        public ObservableCollection<BalanceDetailsItem> Items { get; set; }

        public BalanceDetailsWidget()
        {
            // Starts with an empty collection so callers can add rows without checking for null
            // first.
            this.Items = new ObservableCollection<BalanceDetailsItem>();
        }

        /// <summary>
        /// Checks the total, then the row count, then each row in turn, and returns false at the
        /// first difference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            var wd = (BalanceDetailsWidget)obj;

            // double.Equals treats NaN as equal to NaN, unlike the == operator, so two widgets
            // whose totals are both NaN still pass this check.
            if(!wd.TotalAmount.Equals(this.TotalAmount))
                return false;

            // The null-conditional counts make a null list differ from a non-null one, since null
            // is compared with a number. Two null lists both give null and pass.
            if (wd.Items?.Count != this.Items?.Count)
                return false;

            // Rows are compared by index, so [A,B] and [B,A] are unequal. When Items is null the
            // condition is false and the loop is skipped, so the method returns true.
            for(int i = 0; i < this.Items?.Count; i++)
            {
                if (!this.Items[i].Equals(wd.Items[i]))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = -842979832;
            hashCode = hashCode * -1521134295 + TotalAmount.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<ObservableCollection<BalanceDetailsItem>>.Default.GetHashCode(Items);
            return hashCode;
        }
    }

    /// <summary>
    /// limits, consumptions and errors are typed as object, so Newtonsoft keeps whatever JSON shape
    /// arrives, such as a JObject, JArray or primitive, without a fixed schema.
    /// </summary>
    public class BalanceDetails : EntityBase
    {
        [JsonProperty("cliente")]
        public Client client { get; set; }
        [JsonProperty("publicidad")]
        public string advertising { get; set; }
        [JsonProperty("monederos")]
        public List<Purse> purses { get; set; }
        [JsonProperty("monederosAgregados")]
        public List<AddedPurses> addedPurses { get; set; }
        [JsonProperty("bonos")]
        public List<Bond> bonds { get; set; }
        [JsonProperty("bonosAgregados")]
        public List<AddedBonds> addedBonds { get; set; }
        [JsonProperty("limites")]
        public object limits { get; set; }
        [JsonProperty("consumos")]
        public object consumptions { get; set; }
        [JsonProperty("errores")]
        public object errors { get; set; }
    }

    /// <summary>
    /// msisdn and plan have no attribute, so they bind to keys of the same name; Newtonsoft matches
    /// names case-insensitively by default.
    /// </summary>
    public class Client
    {
        public string msisdn { get; set; }
        public string plan { get; set; }
        [JsonProperty("tipoPrepa")]
        public string prepaidType { get; set; }
    }

    /// <summary>
    /// DueDate, DueDate2, DueDate3 and DueDate4 share the same member names but differ in types.
    /// Here vdate is a nullable DateTime, so a JSON null leaves it null.
    /// </summary>
    public class DueDate
    {
        public bool vvisi { get; set; }
        public string vtext { get; set; }
        public DateTime? vdate { get; set; }
    }

    /// <summary>
    /// consumption and total are object so they accept any JSON value; status here is a string,
    /// while AddedPurses types it as object.
    /// </summary>
    public class Purse
    {
        [JsonProperty("id")]
        public string id { get; set; }
        [JsonProperty("descripcion")]
        public string description { get; set; }
        [JsonProperty("vencimiento_h")]
        public string dueDate_h { get; set; }
        [JsonProperty("vencimiento")]
        public DueDate dueDate { get; set; }
        [JsonProperty("status")]
        public string status { get; set; }
        [JsonProperty("orden")]
        public int order { get; set; }
        [JsonProperty("posicion")]
        public int position { get; set; }
        [JsonProperty("tipo")]
        public string type { get; set; }
        [JsonProperty("consumo")]
        public object consumption { get; set; }
        [JsonProperty("total")]
        public object total { get; set; }
        [JsonProperty("saldo")]
        public long balance { get; set; }
        [JsonProperty("visible")]
        public bool visible { get; set; }
        [JsonProperty("detalleSaldo")]
        public string balanceDetails { get; set; }
    }

    /// <summary>
    /// Bond uses DueDate3, whose vdate is object, so any JSON value for the date is kept as given.
    /// </summary>
    public class Bond
    {
        [JsonProperty("nombre")]
        public string name { get; set; }
        [JsonProperty("tipoBono")]
        public string bondType { get; set; }
        [JsonProperty("unidad")]
        public string unit { get; set; }
        [JsonProperty("total_h")]
        public string total_h { get; set; }
        [JsonProperty("saldo_h")]
        public string balance_h { get; set; }
        [JsonProperty("consumo_h")]
        public string consumption_h { get; set; }
        [JsonProperty("vencimiento_h")]
        public string dueDate_h { get; set; }
        [JsonProperty("vencimiento")]
        public DueDate3 dueDate { get; set; }
        [JsonProperty("orden")]
        public int order { get; set; }
        [JsonProperty("posicion")]
        public int position { get; set; }
        [JsonProperty("tipo")]
        public string type { get; set; }
        [JsonProperty("consumo")]
        public object consumption { get; set; }
        [JsonProperty("total")]
        public object total { get; set; }
        [JsonProperty("saldo")]
        public long balance { get; set; }
        [JsonProperty("visible")]
        public bool visible { get; set; }
        [JsonProperty("detalleSaldo")]
        public string balanceDetails { get; set; }
    }

    /// <summary>
    /// Refers to a purse by id; the suma key maps to a bool named total.
    /// </summary>
    public class ChildrenPurses
    {
        public string id { get; set; }
        [JsonProperty("suma")]
        public bool total { get; set; }
    }

    /// <summary>
    /// Unlike DueDate, vdate here is a non-nullable DateTime, so Newtonsoft will not assign a JSON
    /// null to it. vtext is object rather than string.
    /// </summary>
    public class DueDate2
    {
        public bool vvisi { get; set; }
        public object vtext { get; set; }
        public DateTime vdate { get; set; }
    }

    /// <summary>
    /// Groups the child purses listed under monederosHijos, each of which refers back to a purse by
    /// id.
    /// </summary>
    public class AddedPurses
    {
        [JsonProperty("nombre")]
        public string name { get; set; }
        [JsonProperty("monederosHijos")]
        public List<ChildrenPurses> childrenPurses { get; set; }
        [JsonProperty("descripcion")]
        public string description { get; set; }
        [JsonProperty("vencimiento_h")]
        public string dueDate_h { get; set; }
        [JsonProperty("vencimiento")]
        public DueDate2 dueDate { get; set; }
        [JsonProperty("status")]
        public object status { get; set; }
        [JsonProperty("orden")]
        public int order { get; set; }
        [JsonProperty("posicion")]
        public int position { get; set; }
        [JsonProperty("tipo")]
        public string type { get; set; }
        [JsonProperty("consumo")]
        public object consumption { get; set; }
        [JsonProperty("total")]
        public object total { get; set; }
        [JsonProperty("saldo")]
        public long balance { get; set; }
        [JsonProperty("visible")]
        public bool visible { get; set; }
        [JsonProperty("detalleSaldo")]
        public string balanceDetails { get; set; }
    }

    /// <summary>
    /// vdate is object, so no date parsing is forced on this value.
    /// </summary>
    public class DueDate3
    {
        public bool vvisi { get; set; }
        public string vtext { get; set; }
        public object vdate { get; set; }
    }

    /// <summary>
    /// Refers to a child bond by its bond type rather than by an id.
    /// </summary>
    public class ChildBounds
    {
        [JsonProperty("tipoBono")]
        public string bondType { get; set; }
        [JsonProperty("suma")]
        public bool total { get; set; }
    }

    /// <summary>
    /// Has the same members and types as DueDate3.
    /// </summary>
    public class DueDate4
    {
        public bool vvisi { get; set; }
        public string vtext { get; set; }
        public object vdate { get; set; }
    }

    /// <summary>
    /// bondType is object here, while Bond and ChildBounds type it as string, so any JSON value
    /// under tipoBono is accepted.
    /// </summary>
    public class AddedBonds
    {
        [JsonProperty("descripcion")]
        public string description { get; set; }
        [JsonProperty("bonosHijos")]
        public List<ChildBounds> childrenBonds { get; set; }
        [JsonProperty("nombre")]
        public string name { get; set; }
        [JsonProperty("tipoBono")]
        public object bondType { get; set; }
        [JsonProperty("unidad")]
        public string unit { get; set; }
        [JsonProperty("total_h")]
        public string total_h { get; set; }
        [JsonProperty("saldo_h")]
        public string balance_h { get; set; }
        [JsonProperty("consumo_h")]
        public string consumption_h { get; set; }
        [JsonProperty("vencimiento_h")]
        public string dueDate_h { get; set; }
        [JsonProperty("vencimiento")]
        public DueDate4 dueDate { get; set; }
        [JsonProperty("orden")]
        public int order { get; set; }
        [JsonProperty("posicion")]
        public int position { get; set; }
        [JsonProperty("tipo")]
        public string type { get; set; }
        [JsonProperty("consumo")]
        public object consumption { get; set; }
        [JsonProperty("total")]
        public object total { get; set; }
        [JsonProperty("saldo")]
        public long balance { get; set; }
        [JsonProperty("visible")]
        public bool visible { get; set; }
        [JsonProperty("detalleSaldo")]
        public string balanceDetails { get; set; }
    }
}
