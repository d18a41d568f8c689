/*
 * Tests the FACTURA tab: the amount and due note for each line, retrying a bill that failed to
 * load, paying in parts by card, refused payments, the account-number check before the PDF, and
 * the debt step of a plan change. PayWithVisa goes through the card list. It adds the test Visa
 * through the card web page only when the masked card is not listed yet, so a second payment in
 * the same test reuses the saved card. ShownPdf takes the PDF path from the screen text and reads
 * that file so its text can be matched.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace ObriMex.Tests;

public class BillTests
{
    /// <summary>
    /// The tab's label in quotes, as labels appear in the screen text.
    /// </summary>
    private const string Tab = "\"FACTURA\"";

    /// <summary>From the bill screen, through "Pagar", to the confirmation of a payment with the Visa card added on the way (or already saved).</summary>
    private static string PayWithVisa(Phone phone, Backend backend)
    {
        var cards = phone.Tap("Pagar");
        // The masked form keeps the first six and last four digits of 4111111111111111.
        if (!cards.Contains("411111******1111"))
        {
            Assert.Contains("popup PaymentAddCardView", phone.Tap("Agregar tarjeta"));
            // Card entry is done by moving the card web view to the backend's card page with the
            // number and expiry in the query.
            phone.Send($"web {backend.Url}/pagos/tarjeta?cardNumber=4111111111111111&expiry=12/30");
        }
        Assert.Contains("page PaymentConfirmationView", phone.Tap("411111******1111"));
        return phone.Tap("Confirmar");
    }

    [Theory]
    [InlineData("094123451", "\"910\"", "Se acerca la fecha de vencimiento", true)] // due tomorrow
    [InlineData("094123459", "\"$990\"", "Tenés débito automático", true)]
    [InlineData("095123456", "No tenés facturas pendientes de pago", "No tenés facturas pendientes de pago", false)]
    public void ShowsTheBillWithItsDueDateAndDebit(string line, string amount, string note, bool due)
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn(line);
        // The home shows the "bill to pay" notice only for lines with a bill due.
        Assert.Equal(due, phone.Screen.Contains("Tenés una factura para pagar"));
        var bill = phone.Tap(Tab);
        Assert.Contains(amount, bill);
        Assert.Contains(note, bill);
        Assert.Equal(due, bill.Contains("Vencimiento"));
    }

    [Fact]
    public void ABillThatCantBeFetchedCanBeAskedForAgain()
    {
        using var backend = new Backend();
        backend.Post("/admin/094123455/down/on");
        using var phone = backend.SignedIn("094123455");
        Assert.Contains("No pudimos obtener tu factura", phone.Tap(Tab));
        backend.Post("/admin/094123455/down/off");
        Assert.Contains("\"950\"", phone.Tap("Intentar de nuevo"));
    }

    [Fact]
    public void PaysPartOfTheBillByCardAndThenTheRest()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        phone.Tap(Tab);
        // Typing 500 shows what would be left, $470, so this bill is $970: 970 − 500 = 470. The
        // second payment of $470 then clears it.
        Assert.Contains("\"$470\"", phone.Type("Otro monto", "500"));
        Assert.Contains("Pagaste $500 de tu factura.", PayWithVisa(phone, backend));
        phone.Tap("Cerrar.png");
        Assert.Contains("\"470\"", phone.Tap(Tab));
        Assert.Contains("Pagaste $470 de tu factura.", PayWithVisa(phone, backend));
        phone.Tap("Cerrar.png");
        Assert.Contains("No tenés facturas pendientes de pago", phone.Tap(Tab));
    }

    [Fact]
    public void AnAmountThatNoLongerParsesCantBePaid()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        phone.Tap(Tab);
        phone.Type("Otro monto", "500");
        // Replacing a valid 500 with "50..0", which does not parse, turns "Pagar" off again after
        // "done".
        phone.Type("Otro monto", "50..0");
        Assert.Contains("button \"Pagar\" (disabled)", phone.Send("done"));
    }

    [Fact]
    public void ARefusedPaymentShowsTheErrorPopupAndLeavesTheBill()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("095123457");
        phone.Tap(Tab);
        phone.Tap("Pagar");
        phone.Tap("Agregar tarjeta");
        phone.Send($"web {backend.Url}/pagos/tarjeta?cardNumber=5555555555554444&expiry=12/30");
        phone.Tap("555555******4444");
        // A CVV is asked for this card before "Confirmar".
        phone.Type("CVV", "12");
        phone.Tap("Verificar");
        Assert.Contains("No pudimos completar tu pago.", phone.Tap("Confirmar"));
        // No "Bill payment" entry in the backend log means the refused payment was not booked.
        Assert.DoesNotContain("Bill payment", backend.Log);
    }

    private static string ShownPdf(string screen)
    {
        // Takes the path of the file ending in Factura.pdf that follows "pdf " in the screen text.
        var path = Regex.Match(screen, @"pdf (\S+Factura\.pdf)").Groups[1].Value;
        // Latin1 turns each byte into one character, so binary PDF content reads without errors
        // and its ASCII header and text can be matched.
        return Encoding.Latin1.GetString(File.ReadAllBytes(path));
    }

    [Fact]
    public void ShowsTheBillPdfOnceTheAccountNumberIsRight()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        phone.Tap(Tab);
        Assert.Contains("popup ValidateClientView", phone.Tap("Ver factura"));
        phone.Type("Número de cuenta", "7000000");
        // A wrong account number keeps the popup open with an error, and the correct one then
        // opens the PDF.
        Assert.Contains("Número de cuenta incorrecto", phone.Tap("Enviar"));
        phone.Type("Número de cuenta", "7123457");
        var pdf = ShownPdf(phone.Tap("Enviar"));
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains("Línea 094123457 - Cliente 7123457", pdf);
    }

    [Fact]
    public void ABillThatAppearsAfterTheHomeScreenIsNotShownYet()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        // The deep link opens the DIARIO package, and buying it leaves a bill that the home,
        // already loaded, did not fetch.
        phone.Send("link obrimex://paquetes?codigo=DIARIO");
        phone.Tap("Comprar");
        phone.Send("back");
        phone.Tap(Tab);
        // The home downloads the PDF only for a bill with debt: the viewer shows its error box.
        var viewer = phone.Tap("Ver factura");
        Assert.Contains("Tu factura mensual aún no está disponible", viewer);
        Assert.DoesNotContain("Factura.pdf", viewer);
    }

    [Fact]
    public void PayingTheDebtOfAPlanChangeOpensTheBillWebPage()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123457");
        phone.Tap("\"SERVICIOS\"");
        phone.Tap("Mejorá tu plan");
        phone.Tap("Ver oferta");
        phone.Tap("Cambiarme a este plan");
        phone.Tap("Acepto");
        // Confirming the plan change on this line brings up the debt popup instead of finishing
        // the change.
        Assert.Contains("popup ChangePlanDebtView", phone.Tap("Confirmar"));
        var page = phone.Tap("Pagar factura");
        Assert.Contains("page BillWebView", page);
        Assert.Contains("(busy)", page); // the registered settings' BillWrapper address is empty
    }
}
