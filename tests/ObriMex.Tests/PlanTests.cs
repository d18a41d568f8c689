/*
 * Runs the test drive flows (starting it, following an active one, reading its results) and the
 * plan-improvement flow through the phone. Backend admin posts move a line's test drive into
 * processing, active or completed, sometimes before sign-in and sometimes during a session. Each
 * line number used gets its own server outcome, such as an unpaid bill, an unchanged plan or a
 * plan that is already ideal. Open and ChangeToShownPlan hold tap sequences that several tests
 * share.
 */
namespace ObriMex.Tests;

/// <summary>Test drive (start, follow, results) and improve plan, with the plan change outcomes.</summary>
public class PlanTests
{
    /// <summary>
    /// Taps the SERVICIOS tab first, so this works from any tab and then picks the named entry in
    /// its menu.
    /// </summary>
    private static void Open(Phone phone, string service)
    {
        phone.Tap("SERVICIOS");
        phone.Tap(service);
    }

    /// <summary>
    /// The four taps must run in this order, because each button only appears on the screen the
    /// previous tap opened. Number fails with the whole screen printed if a step's text is missing.
    /// </summary>
    private static void ChangeToShownPlan(Phone phone)
    {
        phone.Tap("Ver oferta");
        phone.Tap("Cambiarme a este plan");
        phone.Tap("Acepto");
        phone.Tap("Confirmar");
    }

    [Fact]
    public void StartsATestDriveFromServices()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        Open(phone, "Test Drive");
        Assert.Contains("page TestDriveTrialView", phone.Screen);
        phone.Tap("icInfo.png");
        Assert.Contains("popup TestDriveDetailsView", phone.Screen);
        // Back closes the details popup and returns to the trial page, where the start button is.
        phone.Send("back");
        phone.Tap("Comenzar Test Drive Gratis");
        Assert.Contains("page TestDriveProcessingView", phone.Screen);
        // The backend log records each request with its status code.
        Assert.Contains("POST /TestDrive/Activar -> 200", backend.Log);
    }

    [Fact]
    public void TestDriveLinkShowsTheRefusalInTheErrorPopup()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123452");
        phone.Send("link obrimex://test-drive");
        Assert.Contains("page TestDriveTrialView", phone.Screen);
        // The state is posted after the trial page is already showing, so the page opens normally
        // and the refusal only comes when the start is requested.
        backend.Post("/admin/094123452/testdrive/processing");
        phone.Tap("Comenzar Test Drive Gratis");
        Assert.Contains("popup TestDriveErrorView", phone.Screen);
        Assert.Contains("Ya solicitaste Test Drive para esta línea.", phone.Screen);
    }

    [Fact]
    public void ShowsTheMonthsConsumptionOfAnActiveTestDrive()
    {
        using var backend = new Backend();
        // The test drive is made active before sign-in, so opening Test Drive goes straight to the
        // active view.
        backend.Post("/admin/094123456/testdrive/active");
        using var phone = backend.SignedIn("094123456");
        Open(phone, "Test Drive");
        Assert.Contains("page TestDriveActiveView", phone.Screen);
        // 3 GB + 56 MB this month: 30.5% of the 10 GB given.
        Assert.Contains("chart 30.5 69.5", phone.Screen);
        Assert.Contains("\"3,0\"", phone.Screen);
    }

    [Fact]
    public void EndedTestDriveLeadsToResultsAndAPlanChange()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123456");
        // The test drive is ended while signed in; the resume command then brings up the popup
        // that holds "Ver resultados".
        backend.Post("/admin/094123456/testdrive/completed");
        phone.Send("resume");
        phone.Tap("Ver resultados");
        Assert.Contains("page TestDriveResultView", phone.Screen);
        Assert.Contains("\"2,7\"", phone.Screen);
        // The cards alternate their templates.
        Assert.Contains("imgRecomendacion1_extendida.png", phone.Screen);
        Assert.Contains("imgRecomendacion2_extendida.png", phone.Screen);
        ChangeToShownPlan(phone);
        Assert.Contains("popup ChangePlanOkView", phone.Screen);
        phone.Tap("Cerrar.png");
        Open(phone, "Test Drive");
        // Opening Test Drive again after the change shows the pending plan change message in place
        // of the trial.
        Assert.Contains("Estamos procesando tu solicitud de cambio de plan.", phone.Screen);
    }

    [Fact]
    public void ChangeRefusedForAnUnpaidBillLeadsToTheBillWebPage()
    {
        using var backend = new Backend();
        backend.Post("/admin/094123455/testdrive/completed");
        using var phone = backend.SignedIn("094123455");
        phone.Tap("Ver resultados"); // the ended popup, at login
        ChangeToShownPlan(phone);
        Assert.Contains("popup ChangePlanDebtView", phone.Screen);
        Assert.Contains("page BillWebView", phone.Tap("Pagar factura"));
    }

    [Fact]
    public void ImprovesThePlan()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123466");
        Open(phone, "Mejorá tu plan");
        // Both offered plans are listed on the improve plan screen, and ChangeToShownPlan picks
        // the one behind the first "Ver oferta".
        Assert.Contains("Plan GIGANTE FULL 6 GB", phone.Screen);
        Assert.Contains("Plan GIGANTE 12 GB", phone.Screen);
        ChangeToShownPlan(phone);
        Assert.Contains("popup ChangePlanOkView", phone.Screen);
        Assert.Contains("Estamos procesando tu solicitud de cambio de plan.", phone.Screen);
    }

    [Fact]
    public void ImprovePlanSaysWhenThePlanIsAlreadyIdeal()
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn("094123460");
        Open(phone, "Mejorá tu plan");
        // For this line there is no better plan, so the screen says so instead of listing offers.
        Assert.Contains("Actualmente ya cuentas con tu plan ideal", phone.Screen);
    }

    /// <summary>
    /// Each row pairs a line with the popup that its change request ends in.
    /// </summary>
    [Theory]
    [InlineData("094123465", "popup ChangePlanDebtView")]
    [InlineData("094123464", "popup ChangePlanErrorView")] // the plan suggested is the one it has
    public void ImprovePlanChangeOutcomes(string line, string popup)
    {
        using var backend = new Backend();
        using var phone = backend.SignedIn(line);
        Open(phone, "Mejorá tu plan");
        ChangeToShownPlan(phone);
        Assert.Contains(popup, phone.Screen);
    }
}
