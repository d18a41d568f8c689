/*
 * Answers plan-suggestion and plan-change requests keyed on fixed test phone numbers, each after a
 * 1.5-second delay. For GetPlanAsync, one number receives the single upselling suggestion built by
 * GetFakePlan. Three others raise 400 CybenoServiceExceptions built by CybenoError, each with its
 * own application code and message. ChangePlanAsync raises code 1001 for one number. Every other
 * number gets null from GetPlanAsync and a plain completion from ChangePlanAsync.
 */
using ObriMex.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObriMex.Services
{
    public class FakeImprovePlanService : IImprovePlanService
    {
        public async Task<PlanSuggestions> GetPlanAsync(string mobilePhone)
        {
            await Task.Delay(1500);

            if (mobilePhone == "090000004")
                return GetFakePlan();

            if (mobilePhone == "090000002")
                throw CybenoError(1002, "Solicitud en proceso.");

            //Error consulta de campaña
            if (mobilePhone == "090000007")
                throw CybenoError(1003, "No hay sugerencia o el usuario ya cambio de plan este mes.");

            if (mobilePhone == "090000001")
                throw CybenoError(1004, "Ya tiene un plan gigante.");

            // Numbers without a rule get null rather than an empty PlanSuggestions, so callers
            // must check for null.
            return null;
        }

        /// <summary>
        /// Builds the exception without throwing it; each caller writes the throw itself. The
        /// ResponseError repeats the 400 status as an int in StatusCode and carries the
        /// application-level code separately in Code, for example 1002.
        /// </summary>
        private System.Exception CybenoError(int code, string message)
        {
            var error = new ResponseError()
            {
                Code = code,
                StatusCode = (int)System.Net.HttpStatusCode.BadRequest,
                Message = message
            };

            return new CybenoServiceException(System.Net.HttpStatusCode.BadRequest, error);
        }

        /// <summary>
        /// Public and synchronous, so it can be called directly without any delay. Builds one plan
        /// with seven attributes, identified by numeric Id, and seven condition strings. Title,
        /// Subtitle, Value2 and Help are set only on some attributes and stay null on the rest.
        /// </summary>
        public PlanSuggestions GetFakePlan()
        {
            return new PlanSuggestions()
            {
                Result = PlanSuggestions.ResultType.Upselling,
                Plans = new List<PlanInfo>
                {
                    new PlanInfo
                    {
                        PlanId = "PLC 281", Name = "Plan GIGANTE FULL 6 GB", Price = 1199,
                        Attributes = new List<PlanInfo.Attribute>
                        {
                            new PlanInfo.Attribute { Id = 10, Title = "Incluye", Subtitle = "Gratis", Value1 = "6 GB"},
                            new PlanInfo.Attribute { Id = 28, Title = "Rinde", Subtitle = "Hasta", Value1 = "12 GB", Value2 = "Usando tu saldo"},
                            new PlanInfo.Attribute { Id = 5, Title = "Rinde", Subtitle = "Hasta", Value1 = "255 min", Value2 = "A cualquier destino nacional"},
                            new PlanInfo.Attribute { Id = 27, Value1 = "WhatsApp", Help = "WhatsApp Gratis sin gastar tus datos" },
                            new PlanInfo.Attribute { Id = 29, Value1 = "Llamadas in net", Help = "Llamadas y SMS ilimitados a Cybeno" },
                            new PlanInfo.Attribute { Id = 30, Title = "Roaming incluido", Value1 = "en Cono Sur" },
                            new PlanInfo.Attribute { Id = 34, Value1 = "imgBannerBeneficios_4.png" }
                        },
                        Conditions = new List<string>
                        {
                            "10.000 min y 10.000 SMS por mes a Cybeno.",
                            "Llamadas a otras redes a $4,3 IVA inc. el minuto.",
                            "Llamadas LDI comunidad a $5,00 IVA inc. el minuto.",
                            "Precio MB adicional $0,107 IVA inc.",
                            "Precio SMS a todas las compañías $1,6 IVA inc.",
                            "Contrato a 2 años.",
                            "Plan sin acumulación de tarifa mensual."
                        }
                    }
                }
            };
        }

        public async Task ChangePlanAsync(string mobilePhone, string planCode)
        {
            await Task.Delay(1500);

            if (mobilePhone == "090000004")
            {
                // Awaiting an already completed task does nothing. The success case therefore just
                // returns after the delay, exactly like an unlisted number.
                await Task.FromResult(true);
            }

            else if (mobilePhone == "090000002")
                throw CybenoError(1001, "Para completar esta acción tenés que tener tus facturas pagas.");
        }
    }
}
