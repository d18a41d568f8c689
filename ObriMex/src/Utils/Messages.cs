/*
 * Builds the Spanish rich texts of the help and result screens by joining spans, with the
 * operation's values (names, amounts and phone numbers) in bold. Each builder hands Text spans
 * made by the ToFormattedString extension.
 */
using System;
using Xamarin.Forms;

namespace ObriMex
{
    /// <summary>
    /// Texts that the result and help screens build from the data of the operation.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Adds the spans in the order given; a call with none returns an empty FormattedString.
        /// </summary>
        internal static FormattedString Text(params Span[] spans)
        {
            var text = new FormattedString();
            foreach (var span in spans)
                text.Spans.Add(span);
            return text;
        }

        public static class Packages
        {
            public static class Prepaid
            {
                public static FormattedString SubscriptionHelp(string name) => Text(
                    "El paquete ".ToFormattedString(),
                    name.ToFormattedString(isBold: true),
                    " se descontará de tu saldo y se renovará cada mes hasta que lo canceles.".ToFormattedString());

                /// <summary>
                /// Same layout as the prepaid SubscriptionHelp, but the wording says it renews
                /// while there is balance rather than until cancelled.
                /// </summary>
                public static FormattedString PreplanHelp(string name) => Text(
                    "El preplan ".ToFormattedString(),
                    name.ToFormattedString(isBold: true),
                    " se descontará de tu saldo y se renovará cada mes mientras tengas saldo.".ToFormattedString());
            }

            public static class Postpaid
            {
                /// <summary>
                /// The postpaid wording says the package is added to the bill, not taken from the
                /// balance.
                /// </summary>
                public static FormattedString SubscriptionHelp(string name) => Text(
                    "El paquete ".ToFormattedString(),
                    name.ToFormattedString(isBold: true),
                    " se agregará a tu factura cada mes hasta que lo canceles.".ToFormattedString());
            }
        }

        public static class ChangePlan
        {
            /// <summary>
            /// A property, not a method, so each read builds a new FormattedString.
            /// </summary>
            public static FormattedString ProcessingDescription => Text(
                "Te enviaremos un SMS cuando ".ToFormattedString(),
                "tu nuevo plan esté activo.".ToFormattedString(isBold: true));
        }

        public static class Recharge
        {
            /// <summary>
            /// The amount gets a "$" in front, so it should be passed without one: "100" shows as
            /// $100.
            /// </summary>
            public static FormattedString SuccessDescription(string mobilePhone, string amount) => Text(
                "Recargaste ".ToFormattedString(),
                $"${amount}".ToFormattedString(isBold: true),
                " al número ".ToFormattedString(),
                mobilePhone.ToFormattedString(isBold: true),
                ".".ToFormattedString());
        }
    }
}

namespace ObriMex.Utils.Messages
{
    /// <summary>
    /// Lives in another namespace, so it reaches Text by its full name, which being internal allows
    /// within the same assembly.
    /// </summary>
    public static class BillPayment
    {
        public static FormattedString SuccessDescription(string amount) => ObriMex.Messages.Text(
            "Pagaste ".ToFormattedString(),
            $"${amount}".ToFormattedString(isBold: true),
            " de tu factura.".ToFormattedString());
    }
}
