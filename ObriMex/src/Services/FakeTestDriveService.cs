/*
 * Serves canned test-drive responses chosen by hard-coded phone numbers, so each outcome depends
 * only on the number passed in and on the current clock. Each public method waits about 1.5 s
 * first. It then returns data, returns null, or faults its task with a CybenoServiceException
 * carrying HTTP 400. GetStatusAsync is the only method that adds entries to the per-instance
 * status map, and ActivateAsync reads and mutates those same objects, so a number's status must be
 * requested before that number is activated. Dates are computed relative to the current month.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using ObriMex.Models;

namespace ObriMex.Services
{
    /// <summary>
    /// Implements ITestDriveService, so this class and TestDriveService can each be supplied
    /// wherever that interface is expected.
    /// </summary>
    public class FakeTestDriveService : ITestDriveService
    {
        /// <summary>
        /// Not marked async. The failing branches return the task from ActivateErrorAsync, which
        /// stores its exception in that task, so callers see the error only when they await it and
        /// never as a synchronous throw from this call.
        /// </summary>
        public Task ActivateAsync(string mobilePhone)
        {
            // The numbers ending 001, 002 and 003 are the only ones that fail activation, each
            // with its own user-facing message. Every other number goes to the success path.
            if (mobilePhone == "099000001")
            {
                // The message text is placed in the ResponseError that ActivateErrorAsync wraps in
                // the exception, so callers can show it directly.
                return ActivateErrorAsync(mobilePhone, "Para activar Test Drive es necesario que tengas un contrato particular, no empresarial.");
            }

            if (mobilePhone == "099000002")
            {
                return ActivateErrorAsync(mobilePhone, "Para activar Test Drive es necesario que tu smartphone sea 4G.");
            }

            if (mobilePhone == "099000003")
            {
                return ActivateErrorAsync(mobilePhone, "Ocurrió un error inesperado. Intentalo más tarde.");
            }

            // Any other number reaches ActivateOKAsync, including numbers never passed to
            // GetStatusAsync, and that path needs an existing map entry.
            return ActivateOKAsync(mobilePhone);
        }

        /// <summary>
        /// After the latency it fetches the shared status object and stamps InitDate only if it is
        /// missing. It then waits another 4 s before stamping ActivationDate and DueDate, so the
        /// returned task completes after roughly 5.5 s with the status fully updated.
        /// </summary>
        private async Task ActivateOKAsync(string mobilePhone)
        {
            // The first wait matches the 1.5 s of the error path, so success and failure look the
            // same until an error would be raised.
            await Task.Delay(1500);

            // Uses the indexer rather than TryGetValue, so a number with no entry throws
            // KeyNotFoundException and faults the returned task. GetStatusAsync must therefore
            // have been called for this number on the same instance first.
            var status = map[mobilePhone];
            // Keeps the first InitDate across repeated activations; only ActivationDate and
            // DueDate are overwritten each time.
            if (!status.InitDate.HasValue)
            {
                status.InitDate = DateTime.Now;
            }

            // The lambda is awaited, so the caller's task does not finish until the 4 s wait and
            // both date writes are done. Because status is the object held in the map, later
            // GetStatusAsync calls see these values.
            await Task.Run(async () =>
            {
                await Task.Delay(4000);

                status.ActivationDate = DateTime.Now;
                // DueDate is midnight on the last day of the second month after activation: take
                // the first of the activation month, add three months, then step back one day. For
                // example, 15 March gives 1 March, then 1 June, then 31 May 00:00; a January
                // activation gives 31 March.
                status.DueDate = new DateTime(status.ActivationDate.Value.Year, status.ActivationDate.Value.Month, 1).AddMonths(3).AddDays(-1);
            });
        }

        /// <summary>
        /// Marked async so the exception is captured in the returned task after the delay, not
        /// thrown when ActivateAsync is called.
        /// </summary>
        private async Task ActivateErrorAsync(string mobilePhone, string message)
        {
            // Same latency as the first wait on the success path, so failures arrive after about
            // 1.5 s.
            await Task.Delay(1500);

            // This ResponseError sets only Message. Code and StatusCode stay at their defaults,
            // unlike the errors built by CybenoError.
            throw new CybenoServiceException(HttpStatusCode.BadRequest, new ResponseError
            {
                Message = message
            });
        }

        /// <summary>
        /// Returns one cached status object per number. The first call builds it from the number
        /// and the clock at that moment and stores it. Later calls return that same instance,
        /// including any changes ActivateOKAsync made to it.
        /// </summary>
        public async Task<TestDriveStatus> GetStatusAsync(string mobilePhone)
        {
            await Task.Delay(1500);

            // A cache hit skips all construction, so the relative dates below are fixed at the
            // first call and do not move as time passes.
            if (!map.TryGetValue(mobilePhone, out var result))
            {
                // Numbers 004 to 009 describe test drives started one to four months ago plus a
                // day, each activated ten minutes after it began. They differ in where DueDate
                // falls relative to the current month.
                if (mobilePhone == "099000004")
                {
                    // DueDate is one minute before the first of the month two months ahead, which
                    // is 23:59 on the last day of next month. On 10 May, 1 May plus two months is
                    // 1 July, minus one minute gives 30 June 23:59, so this test drive is still
                    // running.
                    result = new TestDriveStatus
                    {
                        InitDate = DateTime.Now.AddMonths(-1).AddDays(-1),
                        ActivationDate = DateTime.Now.AddMonths(-1).AddDays(-1).AddMinutes(10),
                        DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(2).AddMinutes(-1),
                        PromoEndDate = new DateTime(2018, 12, 31)
                    };
                }
                else if (mobilePhone == "099000005")
                {
                    // DueDate is 23:59 on the last day of the current month; on 10 May it becomes
                    // 31 May 23:59.
                    result = new TestDriveStatus
                    {
                        InitDate = DateTime.Now.AddMonths(-2).AddDays(-1),
                        ActivationDate = DateTime.Now.AddMonths(-2).AddDays(-1).AddMinutes(10),
                        DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddMinutes(-1),
                        PromoEndDate = new DateTime(2018, 12, 31)
                    };
                }
                else if (mobilePhone == "099000006")
                {
                    // DueDate is one minute before the first of the current month, so it has
                    // already passed; on 10 May it is 30 April 23:59.
                    result = new TestDriveStatus
                    {
                        InitDate = DateTime.Now.AddMonths(-3).AddDays(-1),
                        ActivationDate = DateTime.Now.AddMonths(-3).AddDays(-1).AddMinutes(10),
                        DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMinutes(-1),
                        PromoEndDate = new DateTime(2018, 12, 31)
                    };
                }
                else if (mobilePhone == "099000007")
                {
                    // DueDate is 23:59 on the last day of the month before last. On 10 May, 1 May
                    // minus one month is 1 April, and minus one minute gives 31 March 23:59.
                    result = new TestDriveStatus
                    {
                        InitDate = DateTime.Now.AddMonths(-4).AddDays(-1),
                        ActivationDate = DateTime.Now.AddMonths(-4).AddDays(-1).AddMinutes(10),
                        DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1).AddMinutes(-1),
                        PromoEndDate = new DateTime(2018, 12, 31)
                    };
                }
                else if (mobilePhone == "099000008")
                {
                    // Same dates as 099000007; this number differs only in what GetDataAsync and
                    // GetResultAsync return for it.
                    result = new TestDriveStatus
                    {
                        InitDate = DateTime.Now.AddMonths(-4).AddDays(-1),
                        ActivationDate = DateTime.Now.AddMonths(-4).AddDays(-1).AddMinutes(10),
                        DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1).AddMinutes(-1),
                        PromoEndDate = new DateTime(2018, 12, 31)
                    };
                }
                else if (mobilePhone == "099000009")
                {
                    // Again the same dates as 099000007; its distinct behaviour comes from
                    // GetDataAsync, GetResultAsync and ChangePlanAsync.
                    result = new TestDriveStatus
                    {
                        InitDate = DateTime.Now.AddMonths(-4).AddDays(-1),
                        ActivationDate = DateTime.Now.AddMonths(-4).AddDays(-1).AddMinutes(10),
                        DueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1).AddMinutes(-1),
                        PromoEndDate = new DateTime(2018, 12, 31)
                    };
                }
                else
                {
                    // Every other number gets a new TestDriveStatus with no properties set here,
                    // including the three activation-error numbers. ActivateOKAsync fills the
                    // dates in later.
                    result = new TestDriveStatus();
                }
                // Storing the entry is what lets ActivateAsync succeed for this number afterwards.
                map.Add(mobilePhone, result);
            }

            // Returns the cached instance itself, so any change a caller makes to it is also seen
            // by later calls and by ActivateOKAsync.
            return result;
        }

        /// <summary>
        /// Returns three monthly usage items, oldest first, chosen by number. Nothing here reads or
        /// writes the status map, so usage figures do not depend on activation.
        /// </summary>
        public async Task<TestDriveData> GetDataAsync(string mobilePhone)
        {
            // Same fixed latency as the other methods, applied before any branch so every number
            // waits equally.
            await Task.Delay(1500);

            // Only Year and Month of the shifted dates are used, so AddMonths clamping the day
            // never matters; 31 March minus one month lands on 28 or 29 February. A January date
            // rolls back to December of the previous year.
            var today = DateTime.Now.Date;

            // 099000004 and 099000005 cover the two previous months plus the current one, matching
            // the still-running DueDates that GetStatusAsync gives them.
            if (mobilePhone == "099000004")
            {
                return new TestDriveData(new List<TestDriveDataItem>
                {
                    new TestDriveDataItem
                    {
                        // Amounts are bytes. 1048576 is 1024 × 1024, so this is 1.7 MiB, or
                        // 1,782,579.2 as a floating-point product; the 1024L multiples further
                        // down are KiB amounts.
                        Data = 1048576L * 1.7,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-2).Year,
                            Month = today.AddMonths(-2).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 2.23,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-1).Year,
                            Month = today.AddMonths(-1).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1024L * 105,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.Year,
                            Month = today.Month
                        }
                    }
                });
            }

            if (mobilePhone == "099000005")
            {
                // Same month layout as 099000004 with larger figures.
                return new TestDriveData(new List<TestDriveDataItem>
                {
                    new TestDriveDataItem
                    {
                        // 8.22 MiB, then 5.67 MiB, then 877 KiB for the current month.
                        Data = 1048576L * 8.22,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-2).Year,
                            Month = today.AddMonths(-2).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 5.67,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-1).Year,
                            Month = today.AddMonths(-1).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1024L * 877,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.Year,
                            Month = today.Month
                        }
                    }
                });
            }

            // 099000006 through 099000009 cover the three months before the current one with no
            // entry for the current month, matching their already-passed DueDates.
            if (mobilePhone == "099000007")
            {
                return new TestDriveData(new List<TestDriveDataItem>
                {
                    new TestDriveDataItem
                    {
                        // Usage falls from 7.66 to 5.12 to 3.14 MiB over the three months.
                        Data = 1048576L * 7.66,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-3).Year,
                            Month = today.AddMonths(-3).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 5.12,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-2).Year,
                            Month = today.AddMonths(-2).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 3.14,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-1).Year,
                            Month = today.AddMonths(-1).Month
                        }
                    }
                });
            }

            if (mobilePhone == "099000008")
            {
                return new TestDriveData(new List<TestDriveDataItem>
                {
                    new TestDriveDataItem
                    {
                        // Usage rises month by month: 2.22, 3.27, then 4.51 MiB.
                        Data = 1048576L * 2.22,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-3).Year,
                            Month = today.AddMonths(-3).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 3.27,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-2).Year,
                            Month = today.AddMonths(-2).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 4.51,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-1).Year,
                            Month = today.AddMonths(-1).Month
                        }
                    }
                });
            }

            if (mobilePhone == "099000009")
            {
                return new TestDriveData(new List<TestDriveDataItem>
                {
                    new TestDriveDataItem
                    {
                        // 1.15, 2.08, then 1.82 MiB; this is also the number that GetResultAsync
                        // answers with downselling.
                        Data = 1048576L * 1.15,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-3).Year,
                            Month = today.AddMonths(-3).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 2.08,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-2).Year,
                            Month = today.AddMonths(-2).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 1.82,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-1).Year,
                            Month = today.AddMonths(-1).Month
                        }
                    }
                });
            }

            // Tested after 007 to 009 although its number is lower. The order has no effect
            // because each branch compares against a distinct exact string.
            if (mobilePhone == "099000006")
            {
                return new TestDriveData(new List<TestDriveDataItem>
                {
                    new TestDriveDataItem
                    {
                        // 3.46, 5.12, then 5.92 MiB across the three past months.
                        Data = 1048576L * 3.46,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-3).Year,
                            Month = today.AddMonths(-3).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 5.12,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-2).Year,
                            Month = today.AddMonths(-2).Month
                        }
                    },
                    new TestDriveDataItem
                    {
                        Data = 1048576L * 5.92,
                        Period = new TestDriveDataItem.Date
                        {
                            Year = today.AddMonths(-1).Year,
                            Month = today.AddMonths(-1).Month
                        }
                    }
                });
            }

            // Fallback for every other number, including 001 to 003 and unknown ones: the two
            // previous months plus the current month.
            return new TestDriveData(new List<TestDriveDataItem>
            {
                new TestDriveDataItem
                {
                    // 11.9 MiB, then 734 KiB, then zero bytes for the current month.
                    Data = 1048576L * 11.9,
                    Period = new TestDriveDataItem.Date
                    {
                        Year = today.AddMonths(-2).Year,
                        Month = today.AddMonths(-2).Month
                    }
                },
                new TestDriveDataItem
                {
                    Data = 1024L * 734,
                    Period = new TestDriveDataItem.Date
                    {
                        Year = today.AddMonths(-1).Year,
                        Month = today.AddMonths(-1).Month
                    }
                },
                new TestDriveDataItem
                {
                    Data = 1024L * 0,
                    Period = new TestDriveDataItem.Date
                    {
                        Year = today.Year,
                        Month = today.Month
                    }
                }
            });
        }

        /// <summary>
        /// Chooses a suggestion outcome by number. Because the method is async, the CybenoError
        /// throws fault the returned task rather than throwing at the call site.
        /// </summary>
        public async Task<PlanSuggestions> GetResultAsync(string mobilePhone)
        {
            // The delay comes before any branch, so even errors and null results take about 1.5 s.
            await Task.Delay(1500);

            // Solo un plan up selling
            if (mobilePhone == "099000007")
            {
                // Upselling returns two plans, the more expensive one first.
                return GetUpsellingData();
            }

            // Solo un plan down selling
            if (mobilePhone == "099000009")
            {
                // Downselling returns a single plan priced below both upselling plans.
                return GetDownsellingData();
            }

            // Ya existe una solicitud de cambio de plan para esta linea
            if (mobilePhone == "099000008")
            {
                // Codes 1001, 1002 and 1003 are the only values this class puts into
                // ResponseError.Code, so each failure case can be told apart by code as well as by
                // message.
                throw CybenoError(1002, "Ya existe una solicitud de cambio de plan para esta linea");
            }

            // Ya cambiaste tu plan
            if (mobilePhone == "099000006")
            {
                throw CybenoError(1003, "Ya cambiaste tu plan");
            }

            // Every other number yields null rather than an empty PlanSuggestions, including 004,
            // 005 and unknown ones, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// The outcome depends only on mobilePhone; planCode is not read. 099000007 and all
        /// unlisted numbers complete normally, while 099000009 faults with code 1001.
        /// </summary>
        public async Task ChangePlanAsync(string mobilePhone, string planCode)
        {
            // Waits before branching, so the failing number also takes about 1.5 s to report its
            // error.
            await Task.Delay(1500);

            // Awaiting an already completed Task.FromResult returns at once, so this branch
            // behaves the same as the fall-through for unlisted numbers.
            if (mobilePhone == "099000007")
            {
                // Cambio de Plan exitoso
                await Task.FromResult(true);
            }
            else if (mobilePhone == "099000009")
            {
                // Error al cambio de plan por deuda vencida
                throw CybenoError(1001, "Para completar esta acción tenés que tener tus facturas pagas.");
            }
        }

        /// <summary>
        /// Built and returned rather than thrown so call sites can write "throw
        /// CybenoError(...)". Unlike ActivateErrorAsync, this fills in Code and StatusCode.
        /// </summary>
        private Exception CybenoError(int code, string message)
        {
            // StatusCode stores the same 400 as a plain int that is passed as HttpStatusCode to
            // the exception below, so the error body and the exception agree.
            var responseError = new ResponseError
            {
                Code = code,
                StatusCode = (int)HttpStatusCode.BadRequest,
                Message = message
            };
            return new CybenoServiceException(HttpStatusCode.BadRequest, responseError);
        }

        /// <summary>
        /// Builds the upselling result: two plans, priced 1199 and then 699, whose attributes are
        /// keyed by numeric Id. Only the first plan sets Conditions, so the second keeps whatever
        /// PlanInfo initializes it to.
        /// </summary>
        private PlanSuggestions GetUpsellingData()
        {
            var result = new PlanSuggestions
            {
                Result = PlanSuggestions.ResultType.Upselling,
                Plans = new List<PlanInfo>
                {
                    new PlanInfo
                    {
                        // PlanId values keep their embedded space. "PLC 280" also appears in
                        // GetKeepData, so the same plan code can come back under different result
                        // types.
                        PlanId = "PLC 281",
                        Name = "Plan GIGANTE FULL 6 GB",
                        Price = 1199,
                        Attributes = new List<PlanInfo.Attribute>
                        {
                            new PlanInfo.Attribute
                            {
                                // Attribute Ids 10, 28, 5, 27 and 29 appear in this same order in
                                // every plan in this class. Id 30 appears only in this plan, and
                                // Id 34 holds an image file name in Value1.
                                Id = 10,
                                Title = "Incluye",
                                Subtitle = "Gratis",
                                Value1 = "6 GB"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 28,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "12 GB",
                                Value2 = "Usando tu saldo"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 5,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "255 min",
                                Value2 = "A cualquier destino nacional"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 27,
                                Value1 = "WhatsApp",
                                Help = "WhatsApp Gratis sin gastar tus datos"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 29,
                                Value1 = "Llamadas in net",
                                Help = "Llamadas y SMS ilimitados a Cybeno"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 30,
                                Title = "Roaming incluido",
                                Value1 = "en Cono Sur"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 34,
                                Value1 = "imgBannerBeneficios_4.png"
                            }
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
                    },
                    new PlanInfo
                    {
                        PlanId = "PLC 280",
                        Name = "Plan GIGANTE FULL 4 GB",
                        Price = 699,
                        Attributes = new List<PlanInfo.Attribute>
                        {
                            new PlanInfo.Attribute
                            {
                                // The second plan mirrors the first plan's attributes, without Id
                                // 30, with smaller values and a different banner image.
                                Id = 10,
                                Title = "Incluye",
                                Subtitle = "Gratis",
                                Value1 = "4 GB"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 28,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "8 GB",
                                Value2 = "Usando tu saldo"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 5,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "199 min",
                                Value2 = "A cualquier destino nacional"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 27,
                                Value1 = "WhatsApp",
                                Help = "WhatsApp Gratis sin gastar tus datos"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 29,
                                Value1 = "Llamadas in net",
                                Help = "Llamadas y SMS ilimitados a Cybeno"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 34,
                                Value1 = "imgBannerBeneficios_1.png"
                            }
                        }
                    }
                }
            };

            // Each call builds a fresh object graph, so a caller that mutates the returned plans
            // does not affect later results.
            return result;
        }

        /// <summary>
        /// Builds the downselling result: a single 499 plan that follows the same attribute Id
        /// layout as the upselling plans, plus its own Conditions list.
        /// </summary>
        private PlanSuggestions GetDownsellingData()
        {
            var result = new PlanSuggestions
            {
                Result = PlanSuggestions.ResultType.Downselling,
                Plans = new List<PlanInfo>
                {
                    new PlanInfo
                    {
                        PlanId = "PLC 279",
                        Name = "Plan GIGANTE FULL 2 GB",
                        Price = 499,
                        Attributes = new List<PlanInfo.Attribute>
                        {
                            new PlanInfo.Attribute
                            {
                                Id = 10,
                                Title = "Incluye",
                                Subtitle = "Gratis",
                                Value1 = "2 GB"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 28,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "4 GB",
                                Value2 = "Usando tu saldo"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 5,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "175 min",
                                Value2 = "A cualquier destino nacional"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 27,
                                Value1 = "WhatsApp",
                                Help = "WhatsApp Gratis sin gastar tus datos"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 29,
                                Value1 = "Llamadas in net",
                                Help = "Llamadas y SMS ilimitados a Cybeno"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 34,
                                Value1 = "imgBannerBeneficios_2.png"
                            }
                        },
                        Conditions = new List<string>
                        {
                            "Llamadas a otras redes a $4,3 IVA inc. el minuto.",
                            "Llamadas LDI comunidad a $5,00 IVA inc. el minuto.",
                            "Precio MB adicional $0,107 IVA inc.",
                            "Contrato a 2 años."
                        }
                    }
                }
            };

            // Like the upselling builder, this returns a new instance on every call.
            return result;
        }

        /// <summary>
        /// Builds a Keep result holding the same "PLC 280" plan as the second upselling entry,
        /// without the Id 34 image attribute but with Conditions filled in.
        /// </summary>
        private PlanSuggestions GetKeepData()
        {
            var result = new PlanSuggestions
            {
                Result = PlanSuggestions.ResultType.Keep,
                Plans = new List<PlanInfo>
                {
                    new PlanInfo
                    {
                        PlanId = "PLC 280",
                        Name = "Plan GIGANTE FULL 4 GB",
                        Price = 699,
                        Attributes = new List<PlanInfo.Attribute>
                        {
                            new PlanInfo.Attribute
                            {
                                Id = 10,
                                Title = "Incluye",
                                Subtitle = "Gratis",
                                Value1 = "4 GB"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 28,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "8 GB",
                                Value2 = "Usando tu saldo"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 5,
                                Title = "Rinde",
                                Subtitle = "Hasta",
                                Value1 = "199 min",
                                Value2 = "A cualquier destino nacional"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 27,
                                Value1 = "WhatsApp",
                                Help = "WhatsApp Gratis sin gastar tus datos"
                            },
                            new PlanInfo.Attribute
                            {
                                Id = 29,
                                Value1 = "Llamadas in net",
                                Help = "Llamadas y SMS ilimitados a Cybeno"
                            }
                        },
                        Conditions = new List<string>
                        {
                            "Llamadas a otras redes a $4,3 IVA inc. el minuto.",
                            "Llamadas LDI comunidad a $5,00 IVA inc. el minuto.",
                            "Precio MB adicional $0,107 IVA inc.",
                            "Contrato a 2 años."
                        }
                    }
                }
            };

            return result;
        }

        /// <summary>
        /// Per-instance cache of status objects, keyed by the exact phone string. Entries are added
        /// only in GetStatusAsync and never removed, and ActivateOKAsync mutates the stored objects
        /// in place.
        /// </summary>
        private readonly Dictionary<string, TestDriveStatus> map = new Dictionary<string, TestDriveStatus>();
    }
}
