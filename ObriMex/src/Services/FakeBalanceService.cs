/*
 * Supplies canned balance data for an IBalanceService, with no network or backing store behind it.
 * GetBalanceAsync builds a small Balance from the last digit of the phone number after a
 * one-second asynchronous pause. GetBalanceDetailsAsync deserializes one of the embedded JSON
 * strings into a BalanceDetails graph through Json.NET, using camel-case naming, UTC date
 * handling, skipped nulls and string enums. The string fields hold whole response bodies of
 * several shapes: complete, partial, prepaid, error-only, and ones missing the aggregated wallet,
 * aggregated bonus or money-balance blocks. Each call works on its own data, and the class keeps
 * no mutable state besides the public string fields.
 */
using System.Threading.Tasks;
using ObriMex.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;

namespace ObriMex.Services
{
    /// <summary>
    /// Returns balance data without calling any backend: one method derives numbers arithmetically
    /// from the last digit of the phone number, the other deserializes a fixed JSON string. Both
    /// members are async, so callers await them just as they would a service that does real I/O.
    /// </summary>
    public class FakeBalanceService : IBalanceService
    {
        /// <summary>
        /// A full response body in which every section is filled except limites, consumos and
        /// errores, which are explicit nulls that the deserializer settings skip. Each aggregate
        /// entry lists children by id or tipoBono, and suma marks which children count toward its
        /// saldo. For example, the "Saldo" aggregate holds 629, which is 272 (id 1) plus 357 (id
        /// 2), while id 4 (1500) has suma false and is not added. In the same way "Datos" holds
        /// 157286400 from A232 alone, and "Llamadas" holds 0 because both of its children are
        /// false. The field is public and not readonly, so an assignment changes what every later
        /// reader sees.
        /// </summary>
        public static string jsonCompleteResponse = @"{
        ""cliente"": {
            ""msisdn"": ""90000001"",
            ""plan"": ""PLC278 - Plan GIGAnte 3 GB"",
            ""tipoPrepa"": ""CtaCda""
        },
        ""publicidad"": ""Gracias por tu consulta.\r\n\r\nEnvia 20 DIAS al 550 y activa un Paquete con 2GB y 200 MIN a Cybeno x $199 x 20 dias. Se carga a tu factura."",
        ""monederos"": [
            {
                ""id"": ""1"",
                ""descripcion"": ""Recarga"",
                ""vencimiento_h"": ""24/04"",
                ""vencimiento"": {
                    ""vvisi"": true,
                    ""vtext"": null,
                    ""vdate"": ""2019-04-24T10:51:42""
                },
                ""status"": ""AC"",
                ""orden"": 2,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 272,
                ""visible"": true,
                ""detalleSaldo"": ""Recarga: $272 vto. 24/04""
            },
            {
                ""id"": ""2"",
                ""descripcion"": ""Saldo mes"",
                ""vencimiento_h"": ""23/02"",
                ""vencimiento"": {
                    ""vvisi"": true,
                    ""vtext"": null,
                    ""vdate"": ""2019-02-23T10:52:36""
                },
                ""status"": ""AC"",
                ""orden"": 1,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 357,
                ""visible"": true,
                ""detalleSaldo"": ""Saldo mes: $357""
            },
            {
                ""id"": ""3"",
                ""descripcion"": ""Promociones"",
                ""vencimiento_h"": ""1/01"",
                ""vencimiento"": {
                    ""vvisi"": true,
                    ""vtext"": null,
                    ""vdate"": ""2038-01-01T23:59:59""
                },
                ""status"": ""S0"",
                ""orden"": 3,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 0,
                ""visible"": false,
                ""detalleSaldo"": ""Promociones: $0 vto. 1/01""
            },
            {
                ""id"": ""4"",
                ""descripcion"": ""A Cybeno"",
                ""vencimiento_h"": ""23/02"",
                ""vencimiento"": {
                    ""vvisi"": true,
                    ""vtext"": null,
                    ""vdate"": ""2019-02-23T11:11:26""
                },
                ""status"": ""AC"",
                ""orden"": 4,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 1500,
                ""visible"": true,
                ""detalleSaldo"": ""A Cybeno: $1500 vto. 23/02""
            },
            {
                ""id"": ""6"",
                ""descripcion"": ""Excedentes"",
                ""vencimiento_h"": ""fin de mes"",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""fin de mes"",
                    ""vdate"": null
                },
                ""status"": ""AC"",
                ""orden"": 6,
                ""posicion"": 1,
                ""tipo"": ""ConsumptionOverTotal"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 1500,
                ""visible"": false,
                ""detalleSaldo"": ""Excedentes: $1500 vto. fin de mes""
            }
        ],
        ""monederosAgregados"": [
            {
                ""nombre"": ""Saldo de dinero"",
                ""monederosHijos"": [
                    {
                        ""id"": ""1"",
                        ""suma"": true
                    },
                    {
                        ""id"": ""2"",
                        ""suma"": true
                    },
                    {
                        ""id"": ""4"",
                        ""suma"": false
                    }
                ],
                ""descripcion"": ""Saldo"",
                ""vencimiento_h"": ""23/02"",
                ""vencimiento"": {
                    ""vvisi"": true,
                    ""vtext"": null,
                    ""vdate"": ""2019-02-23T11:52:36""
                },
                ""status"": null,
                ""orden"": 1,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 629,
                ""visible"": true,
                ""detalleSaldo"": ""Saldo: $629.""
            }
        ],
        ""bonos"": [
            {
                ""nombre"": ""Datos del plan"",
                ""tipoBono"": ""A232"",
                ""unidad"": ""bytes"",
                ""total_h"": """",
                ""saldo_h"": ""150 MB"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""fin de mes"",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""fin de mes"",
                    ""vdate"": null
                },
                ""orden"": 40,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 157286400,
                ""visible"": true,
                ""detalleSaldo"": ""Datos del plan: 150 MB vto. fin de mes""
            },
            {
                ""nombre"": ""Plan Roaming:"",
                ""tipoBono"": ""A257"",
                ""unidad"": ""bytes"",
                ""total_h"": """",
                ""saldo_h"": ""2 GB"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""vto. fin de mes."",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""vto. fin de mes."",
                    ""vdate"": null
                },
                ""orden"": 101,
                ""posicion"": 2,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 2147483648,
                ""visible"": true,
                ""detalleSaldo"": ""Plan Roaming:: 2 GB vto. fin de mes.""
            },
            {
                ""nombre"": ""SMS a Cybeno"",
                ""tipoBono"": ""A334"",
                ""unidad"": ""SMS"",
                ""total_h"": """",
                ""saldo_h"": ""100"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""fin de mes"",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""fin de mes"",
                    ""vdate"": null
                },
                ""orden"": 333,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 100,
                ""visible"": true,
                ""detalleSaldo"": ""SMS a Cybeno: 100 vto. fin de mes""
            },
            {
                ""nombre"": ""Plan Roaming:"",
                ""tipoBono"": ""A354"",
                ""unidad"": ""SMS"",
                ""total_h"": """",
                ""saldo_h"": ""100"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""vto. fin de mes."",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""vto. fin de mes."",
                    ""vdate"": null
                },
                ""orden"": 99,
                ""posicion"": 2,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 100,
                ""visible"": true,
                ""detalleSaldo"": ""Plan Roaming:: 100 vto. fin de mes.""
            },
            {
                ""nombre"": ""Plan Roaming: Entrantes"",
                ""tipoBono"": ""A570"",
                ""unidad"": ""segundos"",
                ""total_h"": """",
                ""saldo_h"": ""100 Min"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""vto. fin de mes."",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""vto. fin de mes."",
                    ""vdate"": null
                },
                ""orden"": 100,
                ""posicion"": 2,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 6000,
                ""visible"": true,
                ""detalleSaldo"": ""Plan Roaming: Entrantes: 100 Min vto. fin de mes.""
            },
            {
                ""nombre"": ""Plan Roaming: Salientes"",
                ""tipoBono"": ""A574"",
                ""unidad"": ""segundos"",
                ""total_h"": """",
                ""saldo_h"": ""100 Min"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""vto. fin de mes."",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""vto. fin de mes."",
                    ""vdate"": null
                },
                ""orden"": 100,
                ""posicion"": 2,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 6000,
                ""visible"": true,
                ""detalleSaldo"": ""Plan Roaming: Salientes: 100 Min vto. fin de mes.""
            }
        ],
        ""bonosAgregados"": [
            {
                ""descripcion"": ""Datos"",
                ""bonosHijos"": [
                    {
                        ""tipoBono"": ""A232"",
                        ""suma"": true
                    },
                    {
                        ""tipoBono"": ""A257"",
                        ""suma"": false
                    }
                ],
                ""nombre"": ""Saldo de datos"",
                ""tipoBono"": null,
                ""unidad"": ""bytes"",
                ""total_h"": """",
                ""saldo_h"": ""150 MB"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""fin de mes"",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""fin de mes"",
                    ""vdate"": null
                },
                ""orden"": 1,
                ""posicion"": 2,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 157286400,
                ""visible"": true,
                ""detalleSaldo"": ""Datos: 150 MB.""
            },
            {
                ""descripcion"": ""Llamadas"",
                ""bonosHijos"": [
                    {
                        ""tipoBono"": ""A570"",
                        ""suma"": false
                    },
                    {
                        ""tipoBono"": ""A574"",
                        ""suma"": false
                    }
                ],
                ""nombre"": ""Llamadas"",
                ""tipoBono"": null,
                ""unidad"": ""segundos"",
                ""total_h"": """",
                ""saldo_h"": ""0 Min"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""vto. fin de mes."",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""vto. fin de mes."",
                    ""vdate"": null
                },
                ""orden"": 1,
                ""posicion"": 3,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 0,
                ""visible"": true,
                ""detalleSaldo"": ""Llamadas: 0 Min.""
            },
            {
                ""descripcion"": ""SMS"",
                ""bonosHijos"": [
                    {
                        ""tipoBono"": ""A334"",
                        ""suma"": true
                    },
                    {
                        ""tipoBono"": ""A354"",
                        ""suma"": false
                    }
                ],
                ""nombre"": ""SMS"",
                ""tipoBono"": null,
                ""unidad"": ""SMS"",
                ""total_h"": """",
                ""saldo_h"": ""100"",
                ""consumo_h"": """",
                ""vencimiento_h"": ""fin de mes"",
                ""vencimiento"": {
                    ""vvisi"": false,
                    ""vtext"": ""fin de mes"",
                    ""vdate"": null
                },
                ""orden"": 2,
                ""posicion"": 4,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 100,
                ""visible"": true,
                ""detalleSaldo"": ""SMS: 100""
            }
        ],
        ""limites"": null,
        ""consumos"": null,
        ""errores"": null
    }";

        /// <summary>
        /// Same shape as jsonCompleteResponse but with some referenced entries dropped. Wallet id 1
        /// is absent from monederos, yet the "Saldo" aggregate still lists child id 1 and still
        /// reports 629. Bonos A257 and A334 are absent from bonos, yet the "Datos" and "SMS"
        /// aggregates still name them. Code that resolves a child id or tipoBono against the detail
        /// lists has to cope with a lookup that finds nothing instead of assuming each reference
        /// resolves. The stored aggregate saldo is not recomputed from what is present.
        /// </summary>
        public static string jsonPartialResponse1 = @"{
            ""cliente"": {
                ""msisdn"": ""90000001"",
                ""plan"": ""PLC278 - Plan GIGAnte 3 GB"",
                ""tipoPrepa"": ""CtaCda""
            },
            ""publicidad"": ""Gracias por tu consulta.\r\n\r\nEnvia 20 DIAS al 550 y activa un Paquete con 2GB y 200 MIN a Cybeno x $199 x 20 dias. Se carga a tu factura."",
            ""monederos"": [
                {
                    ""id"": ""2"",
                    ""descripcion"": ""Saldo mes"",
                    ""vencimiento_h"": ""23/02"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2019-02-23T10:52:36""
                    },
                    ""status"": ""AC"",
                    ""orden"": 1,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 357,
                    ""visible"": true,
                    ""detalleSaldo"": ""Saldo mes: $357""
                },
                {
                    ""id"": ""3"",
                    ""descripcion"": ""Promociones"",
                    ""vencimiento_h"": ""1/01"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2038-01-01T23:59:59""
                    },
                    ""status"": ""S0"",
                    ""orden"": 3,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 0,
                    ""visible"": false,
                    ""detalleSaldo"": ""Promociones: $0 vto. 1/01""
                },
                {
                    ""id"": ""4"",
                    ""descripcion"": ""A Cybeno"",
                    ""vencimiento_h"": ""23/02"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2019-02-23T11:11:26""
                    },
                    ""status"": ""AC"",
                    ""orden"": 4,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 1500,
                    ""visible"": true,
                    ""detalleSaldo"": ""A Cybeno: $1500 vto. 23/02""
                },
                {
                    ""id"": ""6"",
                    ""descripcion"": ""Excedentes"",
                    ""vencimiento_h"": ""fin de mes"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""fin de mes"",
                        ""vdate"": null
                    },
                    ""status"": ""AC"",
                    ""orden"": 6,
                    ""posicion"": 1,
                    ""tipo"": ""ConsumptionOverTotal"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 1500,
                    ""visible"": false,
                    ""detalleSaldo"": ""Excedentes: $1500 vto. fin de mes""
                }
            ],
            ""monederosAgregados"": [
                {
                    ""nombre"": ""Saldo de dinero"",
                    ""monederosHijos"": [
                        {
                            ""id"": ""1"",
                            ""suma"": true
                        },
                        {
                            ""id"": ""2"",
                            ""suma"": true
                        },
                        {
                            ""id"": ""4"",
                            ""suma"": false
                        }
                    ],
                    ""descripcion"": ""Saldo"",
                    ""vencimiento_h"": ""23/02"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2019-02-23T11:52:36""
                    },
                    ""status"": null,
                    ""orden"": 1,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 629,
                    ""visible"": true,
                    ""detalleSaldo"": ""Saldo: $629.""
                }
            ],
            ""bonos"": [
                {
                    ""nombre"": ""Datos del plan"",
                    ""tipoBono"": ""A232"",
                    ""unidad"": ""bytes"",
                    ""total_h"": """",
                    ""saldo_h"": ""150 MB"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""fin de mes"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""fin de mes"",
                        ""vdate"": null
                    },
                    ""orden"": 40,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 157286400,
                    ""visible"": true,
                    ""detalleSaldo"": ""Datos del plan: 150 MB vto. fin de mes""
                },
                {
                    ""nombre"": ""Plan Roaming:"",
                    ""tipoBono"": ""A354"",
                    ""unidad"": ""SMS"",
                    ""total_h"": """",
                    ""saldo_h"": ""100"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 99,
                    ""posicion"": 2,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 100,
                    ""visible"": true,
                    ""detalleSaldo"": ""Plan Roaming:: 100 vto. fin de mes.""
                },
                {
                    ""nombre"": ""Plan Roaming: Entrantes"",
                    ""tipoBono"": ""A570"",
                    ""unidad"": ""segundos"",
                    ""total_h"": """",
                    ""saldo_h"": ""100 Min"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 100,
                    ""posicion"": 2,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 6000,
                    ""visible"": true,
                    ""detalleSaldo"": ""Plan Roaming: Entrantes: 100 Min vto. fin de mes.""
                },
                {
                    ""nombre"": ""Plan Roaming: Salientes"",
                    ""tipoBono"": ""A574"",
                    ""unidad"": ""segundos"",
                    ""total_h"": """",
                    ""saldo_h"": ""100 Min"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 100,
                    ""posicion"": 2,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 6000,
                    ""visible"": true,
                    ""detalleSaldo"": ""Plan Roaming: Salientes: 100 Min vto. fin de mes.""
                }
            ],
            ""bonosAgregados"": [
                {
                    ""descripcion"": ""Datos"",
                    ""bonosHijos"": [
                        {
                            ""tipoBono"": ""A232"",
                            ""suma"": true
                        },
                        {
                            ""tipoBono"": ""A257"",
                            ""suma"": false
                        }
                    ],
                    ""nombre"": ""Saldo de datos"",
                    ""tipoBono"": null,
                    ""unidad"": ""bytes"",
                    ""total_h"": """",
                    ""saldo_h"": ""150 MB"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""fin de mes"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""fin de mes"",
                        ""vdate"": null
                    },
                    ""orden"": 1,
                    ""posicion"": 2,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 157286400,
                    ""visible"": true,
                    ""detalleSaldo"": ""Datos: 150 MB.""
                },
                {
                    ""descripcion"": ""Llamadas"",
                    ""bonosHijos"": [
                        {
                            ""tipoBono"": ""A570"",
                            ""suma"": false
                        },
                        {
                            ""tipoBono"": ""A574"",
                            ""suma"": false
                        }
                    ],
                    ""nombre"": ""Llamadas"",
                    ""tipoBono"": null,
                    ""unidad"": ""segundos"",
                    ""total_h"": """",
                    ""saldo_h"": ""0 Min"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 1,
                    ""posicion"": 3,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 0,
                    ""visible"": true,
                    ""detalleSaldo"": ""Llamadas: 0 Min.""
                },
                {
                    ""descripcion"": ""SMS"",
                    ""bonosHijos"": [
                        {
                            ""tipoBono"": ""A334"",
                            ""suma"": true
                        },
                        {
                            ""tipoBono"": ""A354"",
                            ""suma"": false
                        }
                    ],
                    ""nombre"": ""SMS"",
                    ""tipoBono"": null,
                    ""unidad"": ""SMS"",
                    ""total_h"": """",
                    ""saldo_h"": ""100"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""fin de mes"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""fin de mes"",
                        ""vdate"": null
                    },
                    ""orden"": 2,
                    ""posicion"": 4,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 100,
                    ""visible"": true,
                    ""detalleSaldo"": ""SMS: 100""
                }
            ],
            ""limites"": null,
            ""consumos"": null,
            ""errores"": null
        }";

        /// <summary>
        /// A second partial body: wallet id 3 is missing, and the "Saldo" aggregate lists only
        /// children 1 (272, suma true) and 4 (suma false) while its stored saldo stays 629. Code
        /// that recomputes the sum from the children gets 272, but code that shows the stored value
        /// gets 629. The "Datos" bonus aggregate is gone entirely, so bonosAgregados starts with
        /// "Llamadas". Bonos A257 and A334 are again absent from bonos although the "SMS" aggregate
        /// still references A334 and A354.
        /// </summary>
        public static string jsonPartialResponse2 = @"{
            ""cliente"": {
                ""msisdn"": ""90000001"",
                ""plan"": ""PLC278 - Plan GIGAnte 3 GB"",
                ""tipoPrepa"": ""CtaCda""
            },
            ""publicidad"": ""Gracias por tu consulta.\r\n\r\nEnvia 20 DIAS al 550 y activa un Paquete con 2GB y 200 MIN a Cybeno x $199 x 20 dias. Se carga a tu factura."",
            ""monederos"": [
                {
                    ""id"": ""1"",
                    ""descripcion"": ""Recarga"",
                    ""vencimiento_h"": ""24/04"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2019-04-24T10:51:42""
                    },
                    ""status"": ""AC"",
                    ""orden"": 2,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 272,
                    ""visible"": true,
                    ""detalleSaldo"": ""Recarga: $272 vto. 24/04""
                },
                {
                    ""id"": ""2"",
                    ""descripcion"": ""Saldo mes"",
                    ""vencimiento_h"": ""23/02"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2019-02-23T10:52:36""
                    },
                    ""status"": ""AC"",
                    ""orden"": 1,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 357,
                    ""visible"": true,
                    ""detalleSaldo"": ""Saldo mes: $357""
                },
                {
                    ""id"": ""4"",
                    ""descripcion"": ""A Cybeno"",
                    ""vencimiento_h"": ""23/02"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2019-02-23T11:11:26""
                    },
                    ""status"": ""AC"",
                    ""orden"": 4,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 1500,
                    ""visible"": true,
                    ""detalleSaldo"": ""A Cybeno: $1500 vto. 23/02""
                },
                {
                    ""id"": ""6"",
                    ""descripcion"": ""Excedentes"",
                    ""vencimiento_h"": ""fin de mes"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""fin de mes"",
                        ""vdate"": null
                    },
                    ""status"": ""AC"",
                    ""orden"": 6,
                    ""posicion"": 1,
                    ""tipo"": ""ConsumptionOverTotal"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 1500,
                    ""visible"": false,
                    ""detalleSaldo"": ""Excedentes: $1500 vto. fin de mes""
                }
            ],
            ""monederosAgregados"": [
                {
                    ""nombre"": ""Saldo de dinero"",
                    ""monederosHijos"": [
                        {
                            ""id"": ""1"",
                            ""suma"": true
                        },
                        {
                            ""id"": ""4"",
                            ""suma"": false
                        }
                    ],
                    ""descripcion"": ""Saldo"",
                    ""vencimiento_h"": ""23/02"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2019-02-23T11:52:36""
                    },
                    ""status"": null,
                    ""orden"": 1,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 629,
                    ""visible"": true,
                    ""detalleSaldo"": ""Saldo: $629.""
                }
            ],
            ""bonos"": [
                {
                    ""nombre"": ""Datos del plan"",
                    ""tipoBono"": ""A232"",
                    ""unidad"": ""bytes"",
                    ""total_h"": """",
                    ""saldo_h"": ""150 MB"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""fin de mes"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""fin de mes"",
                        ""vdate"": null
                    },
                    ""orden"": 40,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 157286400,
                    ""visible"": true,
                    ""detalleSaldo"": ""Datos del plan: 150 MB vto. fin de mes""
                },
                {
                    ""nombre"": ""Plan Roaming:"",
                    ""tipoBono"": ""A354"",
                    ""unidad"": ""SMS"",
                    ""total_h"": """",
                    ""saldo_h"": ""100"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 99,
                    ""posicion"": 2,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 100,
                    ""visible"": true,
                    ""detalleSaldo"": ""Plan Roaming:: 100 vto. fin de mes.""
                },
                {
                    ""nombre"": ""Plan Roaming: Entrantes"",
                    ""tipoBono"": ""A570"",
                    ""unidad"": ""segundos"",
                    ""total_h"": """",
                    ""saldo_h"": ""100 Min"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 100,
                    ""posicion"": 2,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 6000,
                    ""visible"": true,
                    ""detalleSaldo"": ""Plan Roaming: Entrantes: 100 Min vto. fin de mes.""
                },
                {
                    ""nombre"": ""Plan Roaming: Salientes"",
                    ""tipoBono"": ""A574"",
                    ""unidad"": ""segundos"",
                    ""total_h"": """",
                    ""saldo_h"": ""100 Min"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 100,
                    ""posicion"": 2,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 6000,
                    ""visible"": true,
                    ""detalleSaldo"": ""Plan Roaming: Salientes: 100 Min vto. fin de mes.""
                }
            ],
            ""bonosAgregados"": [
                {
                    ""descripcion"": ""Llamadas"",
                    ""bonosHijos"": [
                        {
                            ""tipoBono"": ""A570"",
                            ""suma"": false
                        },
                        {
                            ""tipoBono"": ""A574"",
                            ""suma"": false
                        }
                    ],
                    ""nombre"": ""Llamadas"",
                    ""tipoBono"": null,
                    ""unidad"": ""segundos"",
                    ""total_h"": """",
                    ""saldo_h"": ""0 Min"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""vto. fin de mes."",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""vto. fin de mes."",
                        ""vdate"": null
                    },
                    ""orden"": 1,
                    ""posicion"": 3,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 0,
                    ""visible"": true,
                    ""detalleSaldo"": ""Llamadas: 0 Min.""
                },
                {
                    ""descripcion"": ""SMS"",
                    ""bonosHijos"": [
                        {
                            ""tipoBono"": ""A334"",
                            ""suma"": true
                        },
                        {
                            ""tipoBono"": ""A354"",
                            ""suma"": false
                        }
                    ],
                    ""nombre"": ""SMS"",
                    ""tipoBono"": null,
                    ""unidad"": ""SMS"",
                    ""total_h"": """",
                    ""saldo_h"": ""100"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""fin de mes"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""fin de mes"",
                        ""vdate"": null
                    },
                    ""orden"": 2,
                    ""posicion"": 4,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 100,
                    ""visible"": true,
                    ""detalleSaldo"": ""SMS: 100""
                }
            ],
            ""limites"": null,
            ""consumos"": null,
            ""errores"": null
        }";

        /// <summary>
        /// A prepaid-style body in which every wallet and the money aggregate hold 0.0, written
        /// with a decimal point, so the receiving saldo property has to accept a floating-point
        /// token. One bono has tipo "Disclaimer" with a null saldo, and one has an empty nombre and
        /// a null orden. bonosAgregados, limites, consumos and errores are null, and because
        /// NullValueHandling.Ignore skips them, the matching properties keep whatever the model
        /// initializes them to. saldo_h text such as "15 MB y 734 KB" sits beside the raw
        /// 16480256.0, which is 15×1048576 + 734×1024.
        /// </summary>
        private static string prepaidJson = @"{
            ""cliente"": {
                ""msisdn"": ""90000002"",
                ""plan"": ""PLTTEX - Prepago Joven XD"",
                ""tipoPrepa"": ""Prepago""
            },
            ""publicidad"": ""Gracias por tu consulta.\r\n\r\nEnvia 20 DIAS al 888 y activa un Paquete con 2GB y 200 MIN a Cybeno x $199 x 20 dias."",
            ""monederos"": [{
                    ""id"": ""1"",
                    ""descripcion"": ""Recarga"",
                    ""vencimiento_h"": ""1/01"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2038-01-01T23:59:59""
                    },
                    ""status"": ""S0"",
                    ""orden"": 2,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 0.0,
                    ""visible"": true,
                    ""detalleSaldo"": ""Recarga: $0 vto. 1/01""
                },
                {
                    ""id"": ""3"",
                    ""descripcion"": ""Promociones"",
                    ""vencimiento_h"": ""1/01"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2038-01-01T23:59:59""
                    },
                    ""status"": ""CA"",
                    ""orden"": 3,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 0.0,
                    ""visible"": false,
                    ""detalleSaldo"": ""Promociones: $0 vto. 1/01""
                },
                {
                    ""id"": ""4"",
                    ""descripcion"": ""A Cybeno"",
                    ""vencimiento_h"": ""1/01"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2038-01-01T23:59:59""
                    },
                    ""status"": ""S0"",
                    ""orden"": 4,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 0.0,
                    ""visible"": false,
                    ""detalleSaldo"": ""A Cybeno: $0 vto. 1/01""
                }
            ],
            ""monederosAgregados"": [{
                ""nombre"": ""Saldo de dinero"",
                ""monederosHijos"": [{
                    ""id"": ""1"",
                    ""suma"": true
                }],
                ""descripcion"": ""Saldo"",
                ""vencimiento_h"": ""1/01"",
                ""vencimiento"": {
                    ""vvisi"": true,
                    ""vtext"": null,
                    ""vdate"": ""2038-01-01T23:59:59""
                },
                ""status"": null,
                ""orden"": 1,
                ""posicion"": 1,
                ""tipo"": ""RemainingAmount"",
                ""consumo"": null,
                ""total"": null,
                ""saldo"": 0.0,
                ""visible"": true,
                ""detalleSaldo"": ""Saldo: $0.""
            }],
            ""bonos"": [{
                    ""nombre"": ""Paq. diario de datos"",
                    ""tipoBono"": ""BAU1"",
                    ""unidad"": ""bytes"",
                    ""total_h"": """",
                    ""saldo_h"": ""15 MB y 734 KB"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": """",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": """",
                        ""vdate"": null
                    },
                    ""orden"": 111,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 16480256.0,
                    ""visible"": false,
                    ""detalleSaldo"": ""Paq. diario de datos: 15 MB y 734 KB vto. ""
                },
                {
                    ""nombre"": """",
                    ""tipoBono"": ""BAU2"",
                    ""unidad"": ""bytes"",
                    ""total_h"": """",
                    ""saldo_h"": ""0 KB"",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""27/07 15:52"",
                    ""vencimiento"": {
                        ""vvisi"": true,
                        ""vtext"": null,
                        ""vdate"": ""2031-07-27T15:52:15""
                    },
                    ""orden"": null,
                    ""posicion"": 1,
                    ""tipo"": ""RemainingAmount"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": 0.0,
                    ""visible"": false,
                    ""detalleSaldo"": "": 0 KB vto. 27/07 15:52""
                },
                {
                    ""nombre"": ""Pasaporte Cybeno"",
                    ""tipoBono"": ""BAUR"",
                    ""unidad"": ""bytes"",
                    ""total_h"": """",
                    ""saldo_h"": """",
                    ""consumo_h"": """",
                    ""vencimiento_h"": ""23:59 de Uruguay"",
                    ""vencimiento"": {
                        ""vvisi"": false,
                        ""vtext"": ""23:59 de Uruguay"",
                        ""vdate"": null
                    },
                    ""orden"": 100,
                    ""posicion"": 2,
                    ""tipo"": ""Disclaimer"",
                    ""consumo"": null,
                    ""total"": null,
                    ""saldo"": null,
                    ""visible"": false,
                    ""detalleSaldo"": ""Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.""
                }
            ],
            ""bonosAgregados"": null,
            ""limites"": null,
            ""consumos"": null,
            ""errores"": null
        }";

        /// <summary>
        /// A single-line body that has no monederos, no monederosAgregados and no bonosAgregados
        /// keys at all, but has bonos, publicidad and an errores array with one code/message entry.
        /// Keys come in a different order from the verbatim samples above, for example tipo before
        /// orden, and Json.NET matches members by name regardless of order. Absent keys are never
        /// touched during deserialization, so the matching properties stay at their model defaults.
        /// GetBalanceDetailsAsync deserializes this field.
        /// </summary>
        private static readonly string NoMonederosAgregadosExceptionJson1 = "{ \"cliente\" : { \"msisdn\" : \"90000003\", \"plan\" : \"PLTTEF - PP Trae tu equipo F\", \"tipoPrepa\" : \"Prepago\"} , \"bonos\" : [ { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"B810\", \"total\" : null, \"saldo\" : 40.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-06T10:14:05\"} , \"total_h\" : \"\", \"saldo_h\" : \"40\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"6/05 10:14\", \"detalleSaldo\" : \": 40 vto. 6/05 10:14\"} , { \"nombre\" : \"Paq. diario de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU1\", \"total\" : null, \"saldo\" : 36335616, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"34 MB y 668 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"\", \"detalleSaldo\" : \"Paq. diario de datos: 34 MB y 668 KB vto. \"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU2\", \"total\" : null, \"saldo\" : 1038336.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2028-05-17T19:16:02\"} , \"total_h\" : \"\", \"saldo_h\" : \"1014 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"17/05 19:16\", \"detalleSaldo\" : \": 1014 KB vto. 17/05 19:16\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} ] , \"publicidad\" : \"Gracias por tu consulta.\", \"errores\" : [ { \"code\" : 22502, \"message\" : \"com.ralvenor.wsdl.unica.soap.ocsprovisioning.balancemanagement.v1.services.ServerException: Server Exception\"} ] } ";

        /// <summary>
        /// Like NoMonederosAgregadosExceptionJson1, with no wallet sections and one errores entry,
        /// but it does carry bonosAgregados. Each aggregate has a single child with suma true whose
        /// saldo it repeats. For example, "Llamadas" holds 5940.0, the value of PMM1, and "Datos"
        /// holds 2150070272, the value of PRD1. PRD1's 2150070272 is above the 32-bit int maximum,
        /// so the target property has to be wider than int or Json.NET fails while reading it.
        /// </summary>
        private static readonly string NoMonederosAgregadosExceptionJson2 = "{ \"cliente\" : { \"msisdn\" : \"90000004\", \"plan\" : \"PLTTEF - PP Trae tu equipo F\", \"tipoPrepa\" : \"Prepago\"} , \"bonos\" : [ { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"B810\", \"total\" : null, \"saldo\" : 110.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-14T19:15:28\"} , \"total_h\" : \"\", \"saldo_h\" : \"110\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"14/05 19:15\", \"detalleSaldo\" : \": 110 vto. 14/05 19:15\"} , { \"nombre\" : \"Paq. diario de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU1\", \"total\" : null, \"saldo\" : 2379776.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"2 MB y 276 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"\", \"detalleSaldo\" : \"Paq. diario de datos: 2 MB y 276 KB vto. \"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU2\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2028-11-13T20:35:10\"} , \"total_h\" : \"\", \"saldo_h\" : \"0 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"13/11 20:35\", \"detalleSaldo\" : \": 0 KB vto. 13/11 20:35\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} , { \"nombre\" : \"Paq. Min. Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PMM1\", \"total\" : null, \"saldo\" : 5940.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-02T21:24:20\"} , \"total_h\" : \"\", \"saldo_h\" : \"99 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"2/04 21:24\", \"detalleSaldo\" : \"Paq. Min. Cybeno: 99 Min vto. 2/04 21:24\"} , { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PRD1\", \"total\" : null, \"saldo\" : 2150070272, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-02T21:24:23\"} , \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 2 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"2/04 21:24\", \"detalleSaldo\" : \"Paq. de datos: 2 GB y 2 MB vto. 2/04 21:24\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 2150070272, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 2 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-02T21:24:23\"} , \"vencimiento_h\" : \"2/04\", \"detalleSaldo\" : \"Datos: 2 GB y 2 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"PRD1\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 5940.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"99 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-02T21:24:20\"} , \"vencimiento_h\" : \"2/04\", \"detalleSaldo\" : \"Llamadas: 99 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"PMM1\"} ] } ] , \"publicidad\" : \"Gracias por tu consulta.\", \"errores\" : [ { \"code\" : 22502, \"message\" : \"com.ralvenor.wsdl.unica.soap.ocsprovisioning.balancemanagement.v1.services.ServerException: Server Exception\"} ] } ";

        /// <summary>
        /// A third body with no wallet sections and an errores entry. It has two bonus aggregates,
        /// each with one suma-true child: "Datos" copies PRD1's 2245322752 and "Llamadas" copies
        /// PMM1's 6000.0, which is 100 minutes at 60 seconds each, matching its "100 Min" text. The
        /// bonos list also carries a BAU2 entry with 0.0 and a Disclaimer entry whose saldo is
        /// null.
        /// </summary>
        private static readonly string NoMonederosAgregadosExceptionJson3 = "{ \"cliente\" : { \"msisdn\" : \"90000005\", \"plan\" : \"PLTTEF - PP Trae tu equipo F\", \"tipoPrepa\" : \"Prepago\"} , \"bonos\" : [ { \"nombre\" : \"Paq. diario de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU1\", \"total\" : null, \"saldo\" : 21882880, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"20 MB y 890 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"\", \"detalleSaldo\" : \"Paq. diario de datos: 20 MB y 890 KB vto. \"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU2\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2031-12-18T17:36:55\"} , \"total_h\" : \"\", \"saldo_h\" : \"0 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"18/12 17:36\", \"detalleSaldo\" : \": 0 KB vto. 18/12 17:36\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} , { \"nombre\" : \"Paq. Min. Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PMM1\", \"total\" : null, \"saldo\" : 6000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-26T02:24:15\"} , \"total_h\" : \"\", \"saldo_h\" : \"100 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"26/03 2:24\", \"detalleSaldo\" : \"Paq. Min. Cybeno: 100 Min vto. 26/03 2:24\"} , { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PRD1\", \"total\" : null, \"saldo\" : 2245322752, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-26T02:24:14\"} , \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 93 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"26/03 2:24\", \"detalleSaldo\" : \"Paq. de datos: 2 GB y 93 MB vto. 26/03 2:24\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 2245322752, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 93 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-26T02:24:14\"} , \"vencimiento_h\" : \"26/03\", \"detalleSaldo\" : \"Datos: 2 GB y 93 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"PRD1\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 6000.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"100 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-26T02:24:15\"} , \"vencimiento_h\" : \"26/03\", \"detalleSaldo\" : \"Llamadas: 100 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"PMM1\"} ] } ] , \"publicidad\" : \"Gracias por tu consulta.\", \"errores\" : [ { \"code\" : 22502, \"message\" : \"com.ralvenor.wsdl.unica.soap.ocsprovisioning.balancemanagement.v1.services.ServerException: Server Exception\"} ] } ";

        /// <summary>
        /// An error-only body: cliente has null plan and tipoPrepa, and the only other key is
        /// errores with a single entry. Every balance section is absent, so a consumer reading it
        /// gets the model defaults for monederos, bonos and their aggregates, and should check
        /// errores before it assumes any list exists.
        /// </summary>
        private static readonly string EmptyExceptionJson1 = "{ \"cliente\" : { \"msisdn\" : \"90000006\", \"plan\" : null, \"tipoPrepa\" : null} , \"errores\" : [ { \"code\" : 22501, \"message\" : \"No fue posible obtener información del cliente\"} ] }";
        /// <summary>
        /// Carries cliente and publicidad plus two errores entries and no balance sections. It
        /// shows that errores can hold more than one item with different codes, so consumers should
        /// iterate the array rather than read only its first element.
        /// </summary>
        private static readonly string EmptyExceptionJson2 = "{ \"cliente\" : { \"msisdn\" : \"90000007\", \"plan\" : \"PLC281 - Plan GIGAnte 10 GB\", \"tipoPrepa\" : \"CtaCda\"} , \"publicidad\" : \"Gracias por tu consulta.\", \"errores\" : [ { \"code\" : 22503, \"message\" : \"com.ralvenor.wsdl.unica.soap.ocsprovisioning.boltonmanagement.v1.services.ServerException: Server Exception\"} , { \"code\" : 22502, \"message\" : \"java.lang.NullPointerException\"} ] } ";
        /// <summary>
        /// An error-only body like EmptyExceptionJson1, again with null plan and tipoPrepa and a
        /// single errores entry, whose message is an exception text passed through from the
        /// backend.
        /// </summary>
        private static readonly string EmptyExceptionJson3 = "{ \"cliente\" : { \"msisdn\" : \"90000001\", \"plan\" : null, \"tipoPrepa\" : null} , \"errores\" : [ { \"code\" : 22501, \"message\" : \"java.sql.SQLException: com.mysql.jdbc.exceptions.jdbc4.MySQLNonTransientConnectionException: No operations allowed after connection closed.\"} ] } ";
        /// <summary>
        /// Despite the other EmptyException fields, this one has full bonos and bonosAgregados
        /// together with an errores entry, so data and errors can arrive side by side. The
        /// aggregate sums can be traced: "Datos" holds PRD1's 2820900864 and "Llamadas" holds
        /// PMM1's 16380.0, which is 273 minutes at 60 seconds. The string ends in "\r\n" after the
        /// closing brace, and Json.NET accepts trailing whitespace after the root object.
        /// </summary>
        private static readonly string EmptyExceptionJson4 = "{ \"cliente\" : { \"msisdn\" : \"90000008\", \"plan\" : \"PLTTEF - PP Trae tu equipo F\", \"tipoPrepa\" : \"Prepago\"} , \"bonos\" : [ { \"nombre\" : \"Paq. diario de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU1\", \"total\" : null, \"saldo\" : 26214400, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"25 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"\", \"detalleSaldo\" : \"Paq. diario de datos: 25 MB vto. \"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU2\", \"total\" : null, \"saldo\" : 512000.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2032-04-08T10:10:43\"} , \"total_h\" : \"\", \"saldo_h\" : \"500 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"8/04 10:10\", \"detalleSaldo\" : \": 500 KB vto. 8/04 10:10\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} , { \"nombre\" : \"Paq. Min. Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PMM1\", \"total\" : null, \"saldo\" : 16380.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-04T07:52:34\"} , \"total_h\" : \"\", \"saldo_h\" : \"273 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"4/04 7:52\", \"detalleSaldo\" : \"Paq. Min. Cybeno: 273 Min vto. 4/04 7:52\"} , { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PRD1\", \"total\" : null, \"saldo\" : 2820900864, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-04T07:52:32\"} , \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 642 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"4/04 7:52\", \"detalleSaldo\" : \"Paq. de datos: 2 GB y 642 MB vto. 4/04 7:52\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 2820900864, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 642 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-04T07:52:32\"} , \"vencimiento_h\" : \"4/04\", \"detalleSaldo\" : \"Datos: 2 GB y 642 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"PRD1\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 16380.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"273 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-04T07:52:34\"} , \"vencimiento_h\" : \"4/04\", \"detalleSaldo\" : \"Llamadas: 273 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"PMM1\"} ] } ] , \"publicidad\" : \"Gracias por tu consulta.\", \"errores\" : [ { \"code\" : 22502, \"message\" : \"com.ralvenor.wsdl.unica.soap.ocsprovisioning.balancemanagement.v1.services.ServerException: Server Exception\"} ] } \r\n";

        /// <summary>
        /// Has monederos and bonos but no monederosAgregados key, and adds a limites array. Slashes
        /// are written as \\/ in the C# literal, which puts \/ into the JSON, and that escape
        /// decodes to a plain /, so "8\\/05" is read as "8/05". The "Llamadas" aggregate equals
        /// A537's 154699.0 alone, because A571 and A575 have suma false. The limites entry has
        /// numeric id 5, whereas monedero ids are JSON strings.
        /// </summary>
        private static readonly string NoMonederosAgregadosJson1 = "{ \"cliente\" : { \"msisdn\" : \"90000009\", \"plan\" : \"PLR292 - Plan GIGAnte Full Libre 10 GB\", \"tipoPrepa\" : \"Regular\"} , \"monederos\" : [ { \"id\" : \"1\", \"orden\" : 2, \"posicion\" : 1, \"descripcion\" : \"Recarga\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-08T20:55:20\"} , \"vencimiento_h\" : \"8\\/05\", \"detalleSaldo\" : \"Recarga: $0 vto. 8\\/05\"} ] , \"bonos\" : [ { \"nombre\" : \"Datos del plan\", \"tipo\" : \"RemainingAmount\", \"orden\" : 40, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A232\", \"total\" : null, \"saldo\" : 1908124243, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"1 GB y 795 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos del plan: 1 GB y 795 MB vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 101, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A254\", \"total\" : null, \"saldo\" : 554189329, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"528 MB y 528 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 528 MB y 528 KB vto. fin de mes.\"} , { \"nombre\" : \"SMS a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A334\", \"total\" : null, \"saldo\" : 2581.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"2581\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS a Cybeno: 2581 vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 99, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A355\", \"total\" : null, \"saldo\" : 26.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"26\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 26 vto. fin de mes.\"} , { \"nombre\" : \"Bono dinero - límite roaming\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"A402\", \"total\" : null, \"saldo\" : 3871.0, \"consumo\" : null, \"unidad\" : \"$\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2032-11-30T20:55:48\"} , \"total_h\" : \"\", \"saldo_h\" : \"$ 3871\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"30\\/11 20:55\", \"detalleSaldo\" : \"Bono dinero - límite roaming: $ 3871 vto. 30\\/11 20:55\"} , { \"nombre\" : \"Llamadas a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A537\", \"total\" : null, \"saldo\" : 154699.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"2578 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas a Cybeno: 2578 Min vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming: Entrantes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A571\", \"total\" : null, \"saldo\" : 1548.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"25 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Entrantes: 25 Min vto. fin de mes.\"} , { \"nombre\" : \"Plan Roaming: Salientes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A575\", \"total\" : null, \"saldo\" : 1548.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"25 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Salientes: 25 Min vto. fin de mes.\"} , { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-31T11:43:07\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"31\\/03 11:43\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 1908124243, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"1 GB y 795 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos: 1 GB y 795 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A232\"} , { \"suma\" : false, \"tipoBono\" : \"A254\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 154699.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"2578 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas: 2578 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A537\"} , { \"suma\" : false, \"tipoBono\" : \"A571\"} , { \"suma\" : false, \"tipoBono\" : \"A575\"} ] } , { \"nombre\" : \"SMS\", \"orden\" : 2, \"posicion\" : 4, \"descripcion\" : \"SMS\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 2581.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"SMS\", \"total_h\" : \"\", \"saldo_h\" : \"2581\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS: 2581\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A334\"} , { \"suma\" : false, \"tipoBono\" : \"A355\"} ] } ] , \"limites\" : [ { \"id\" : 5, \"orden\" : 5, \"posicion\" : 0, \"descripcion\" : \"Consumo extra\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 3000.0, \"saldo\" : 3000.0, \"consumo\" : 0.0, \"visible\" : false, \"detalleSaldo\" : \"Consumo extra: $0 de $3000.\"} ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";
        /// <summary>
        /// A sample without monederosAgregados whose bonus aggregates add several suma-true
        /// children. "Llamadas" is 599260 (A537) + 21000 (PMM1) = 620260, and "SMS" is 9550 (A334)
        /// + 186 (PSM1) = 9736. The Excedentes wallet has tipo ConsumptionOverTotal with total
        /// 1500.0, saldo 1500.0 and consumo 0.0, so nothing has been consumed yet.
        /// </summary>
        private static readonly string NoMonederosAgregadosJson2 = "{ \"cliente\" : { \"msisdn\" : \"90000010\", \"plan\" : \"PLC287 - Plan 3GB 2 años\", \"tipoPrepa\" : \"CtaCda\"} , \"monederos\" : [ { \"id\" : \"2\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo mes\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T03:27:27\"} , \"vencimiento_h\" : \"1\\/04\", \"detalleSaldo\" : \"Saldo mes: $0\"} , { \"id\" : \"4\", \"orden\" : 4, \"posicion\" : 1, \"descripcion\" : \"A Cybeno\", \"status\" : \"S0\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"A Cybeno: $0 vto. 1\\/01\"} , { \"id\" : \"6\", \"orden\" : 6, \"posicion\" : 1, \"descripcion\" : \"Excedentes\", \"status\" : \"AC\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 1500.0, \"saldo\" : 1500.0, \"consumo\" : 0.0, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Excedentes: $1500 vto. fin de mes\"} ] , \"bonos\" : [ { \"nombre\" : \"Datos del plan\", \"tipo\" : \"RemainingAmount\", \"orden\" : 40, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"A232\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"0 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos del plan: 0 KB vto. fin de mes\"} , { \"nombre\" : \"SMS a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A334\", \"total\" : null, \"saldo\" : 9550.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"9550\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS a Cybeno: 9550 vto. fin de mes\"} , { \"nombre\" : \"Llamadas a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A537\", \"total\" : null, \"saldo\" : 599260.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"9987 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas a Cybeno: 9987 Min vto. fin de mes\"} , { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T03:27:24\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"1\\/04 3:27\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} , { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"P240\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-24T07:39:11\"} , \"total_h\" : \"\", \"saldo_h\" : \"0 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"24\\/03 7:39\", \"detalleSaldo\" : \"Paq. de datos: 0 KB vto. 24\\/03 7:39\"} , { \"nombre\" : \"Paq. Min. Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PMM1\", \"total\" : null, \"saldo\" : 21000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-25T07:59:10\"} , \"total_h\" : \"\", \"saldo_h\" : \"350 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"25\\/03 7:59\", \"detalleSaldo\" : \"Paq. Min. Cybeno: 350 Min vto. 25\\/03 7:59\"} , { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PRD1\", \"total\" : null, \"saldo\" : 1335959552, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-25T07:59:12\"} , \"total_h\" : \"\", \"saldo_h\" : \"1 GB y 250 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"25\\/03 7:59\", \"detalleSaldo\" : \"Paq. de datos: 1 GB y 250 MB vto. 25\\/03 7:59\"} , { \"nombre\" : \"Paq. SMS Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PSM1\", \"total\" : null, \"saldo\" : 186.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-24T07:39:13\"} , \"total_h\" : \"\", \"saldo_h\" : \"186\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"24\\/03 7:39\", \"detalleSaldo\" : \"Paq. SMS Cybeno: 186 vto. 24\\/03 7:39\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 1335959552, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"1 GB y 250 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-25T07:59:12\"} , \"vencimiento_h\" : \"25\\/03\", \"detalleSaldo\" : \"Datos: 1 GB y 250 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"PRD1\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 620260.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"10337 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas: 10337 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A537\"} , { \"suma\" : true, \"tipoBono\" : \"PMM1\"} ] } , { \"nombre\" : \"SMS\", \"orden\" : 2, \"posicion\" : 4, \"descripcion\" : \"SMS\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 9736.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"SMS\", \"total_h\" : \"\", \"saldo_h\" : \"9736\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS: 9736\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A334\"} , { \"suma\" : true, \"tipoBono\" : \"PSM1\"} ] } ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";
        /// <summary>
        /// Another body without monederosAgregados. It includes an "Extension de credito" wallet
        /// with saldo 157.51, while its detalleSaldo text shows "$157", so the display text drops
        /// the fraction and does not round it up. One bono uses the unit "%" with saldo 500.0 next
        /// to saldo_h "50%". The aggregates each copy a single suma-true child, for example "Datos"
        /// = A232's 6587865088.
        /// </summary>
        private static readonly string NoMonederosAgregadosJson3 = "{ \"cliente\" : { \"msisdn\" : \"90000011\", \"plan\" : \"PLC293 - Plan GIGAnte Full 12 GB\", \"tipoPrepa\" : \"CtaCda\"} , \"monederos\" : [ { \"id\" : \"2\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo mes\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T03:23:37\"} , \"vencimiento_h\" : \"1\\/04\", \"detalleSaldo\" : \"Saldo mes: $0\"} , { \"id\" : \"3\", \"orden\" : 3, \"posicion\" : 1, \"descripcion\" : \"Promociones\", \"status\" : \"CA\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"Promociones: $0 vto. 1\\/01\"} , { \"id\" : \"4\", \"orden\" : 4, \"posicion\" : 1, \"descripcion\" : \"A Cybeno\", \"status\" : \"CA\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"A Cybeno: $0 vto. 1\\/01\"} , { \"id\" : \"5\", \"orden\" : 5, \"posicion\" : 1, \"descripcion\" : \"Extension de credito\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 157.51, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-31T03:23:37\"} , \"vencimiento_h\" : \"31\\/03\", \"detalleSaldo\" : \"Extension de credito: $157 vto. 31\\/03\"} , { \"id\" : \"6\", \"orden\" : 6, \"posicion\" : 1, \"descripcion\" : \"Excedentes\", \"status\" : \"AC\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 1500.0, \"saldo\" : 1500.0, \"consumo\" : 0.0, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Excedentes: $1500 vto. fin de mes\"} ] , \"bonos\" : [ { \"nombre\" : \"Datos del plan\", \"tipo\" : \"RemainingAmount\", \"orden\" : 40, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A232\", \"total\" : null, \"saldo\" : 6587865088, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"6 GB y 138 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos del plan: 6 GB y 138 MB vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 101, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A254\", \"total\" : null, \"saldo\" : 2147483648, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"2 GB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 2 GB vto. fin de mes.\"} , { \"nombre\" : \"SMS a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A334\", \"total\" : null, \"saldo\" : 10000.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"10000\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS a Cybeno: 10000 vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 99, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A355\", \"total\" : null, \"saldo\" : 100.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"100\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 100 vto. fin de mes.\"} , { \"nombre\" : \"Llamadas a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A537\", \"total\" : null, \"saldo\" : 595700.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"9928 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas a Cybeno: 9928 Min vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming: Entrantes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A571\", \"total\" : null, \"saldo\" : 6000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"100 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Entrantes: 100 Min vto. fin de mes.\"} , { \"nombre\" : \"Plan Roaming: Salientes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A575\", \"total\" : null, \"saldo\" : 6000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"100 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Salientes: 100 Min vto. fin de mes.\"} , { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T03:23:43\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"1\\/04 3:23\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} , { \"nombre\" : \"Bono reductor 50% amigos off net\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"AC31\", \"total\" : null, \"saldo\" : 500.0, \"consumo\" : null, \"unidad\" : \"%\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2030-11-03T14:26:27\"} , \"total_h\" : \"\", \"saldo_h\" : \"50%\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"3\\/11 14:26\", \"detalleSaldo\" : \"Bono reductor 50% amigos off net: 50% vto. 3\\/11 14:26\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 6587865088, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"6 GB y 138 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos: 6 GB y 138 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A232\"} , { \"suma\" : false, \"tipoBono\" : \"A254\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 595700.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"9928 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas: 9928 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A537\"} , { \"suma\" : false, \"tipoBono\" : \"A571\"} , { \"suma\" : false, \"tipoBono\" : \"A575\"} ] } , { \"nombre\" : \"SMS\", \"orden\" : 2, \"posicion\" : 4, \"descripcion\" : \"SMS\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 10000.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"SMS\", \"total_h\" : \"\", \"saldo_h\" : \"10000\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS: 10000\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A334\"} , { \"suma\" : false, \"tipoBono\" : \"A355\"} ] } ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";
        /// <summary>
        /// A body without monederosAgregados and with large byte counts. "Datos" is 12601335808
        /// (A238) + 5576843264 (A239) = 18178179072, "Llamadas" is 600000 + 2840 = 602840, and
        /// "SMS" is 1498 + 10000 = 11498. The Excedentes wallet shows consumption: total 1500.0 =
        /// saldo 1351.0 + consumo 149.0.
        /// </summary>
        private static readonly string NoMonederosAgregadosJson4 = "{ \"cliente\" : { \"msisdn\" : \"90000012\", \"plan\" : \"PLC266 - Mega Plan Full I 2 años\", \"tipoPrepa\" : \"CtaCda\"} , \"monederos\" : [ { \"id\" : \"2\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo mes\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T03:32:55\"} , \"vencimiento_h\" : \"1\\/04\", \"detalleSaldo\" : \"Saldo mes: $0\"} , { \"id\" : \"4\", \"orden\" : 4, \"posicion\" : 1, \"descripcion\" : \"A Cybeno\", \"status\" : \"CA\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"A Cybeno: $0 vto. 1\\/01\"} , { \"id\" : \"6\", \"orden\" : 6, \"posicion\" : 1, \"descripcion\" : \"Excedentes\", \"status\" : \"AC\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 1500.0, \"saldo\" : 1351.0, \"consumo\" : 149.0, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Excedentes: $1351 vto. fin de mes\"} ] , \"bonos\" : [ { \"nombre\" : \"Datos del plan\", \"tipo\" : \"RemainingAmount\", \"orden\" : 40, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"A232\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"0 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos del plan: 0 KB vto. fin de mes\"} , { \"nombre\" : \"Paq. de datos noche\", \"tipo\" : \"RemainingAmount\", \"orden\" : 39, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A238\", \"total\" : null, \"saldo\" : 12601335808, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-24T21:15:07\"} , \"total_h\" : \"\", \"saldo_h\" : \"11 GB y 753 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"24\\/03 21:15\", \"detalleSaldo\" : \"Paq. de datos noche: 11 GB y 753 MB vto. 24\\/03 21:15\"} , { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 39, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A239\", \"total\" : null, \"saldo\" : 5576843264, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-24T21:15:11\"} , \"total_h\" : \"\", \"saldo_h\" : \"5 GB y 198 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"24\\/03 21:15\", \"detalleSaldo\" : \"Paq. de datos: 5 GB y 198 MB vto. 24\\/03 21:15\"} , { \"nombre\" : \"SMS Amigos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A332\", \"total\" : null, \"saldo\" : 1498.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"1498\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS Amigos: 1498 vto. fin de mes\"} , { \"nombre\" : \"SMS a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A334\", \"total\" : null, \"saldo\" : 10000.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"10000\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS a Cybeno: 10000 vto. fin de mes\"} , { \"nombre\" : \"Amigos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 70, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A536\", \"total\" : null, \"saldo\" : 239880.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"3998 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Amigos: 3998 Min vto. fin de mes\"} , { \"nombre\" : \"Llamadas a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A537\", \"total\" : null, \"saldo\" : 600000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"10000 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas a Cybeno: 10000 Min vto. fin de mes\"} , { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T00:52:07\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"1\\/04 0:52\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} , { \"nombre\" : \"Bono reductor 50% amigos off net\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"AC31\", \"total\" : null, \"saldo\" : 500.0, \"consumo\" : null, \"unidad\" : \"%\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2030-07-11T00:00:00\"} , \"total_h\" : \"\", \"saldo_h\" : \"50%\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"11\\/07 0:00\", \"detalleSaldo\" : \"Bono reductor 50% amigos off net: 50% vto. 11\\/07 0:00\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} , { \"nombre\" : \"Paq. Min. Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PMM1\", \"total\" : null, \"saldo\" : 2840.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-24T21:15:04\"} , \"total_h\" : \"\", \"saldo_h\" : \"47 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"24\\/03 21:15\", \"detalleSaldo\" : \"Paq. Min. Cybeno: 47 Min vto. 24\\/03 21:15\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 18178179072, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"16 GB y 952 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-24T21:15:07\"} , \"vencimiento_h\" : \"24\\/03\", \"detalleSaldo\" : \"Datos: 16 GB y 952 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A238\"} , { \"suma\" : true, \"tipoBono\" : \"A239\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 602840.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"10047 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas: 10047 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A537\"} , { \"suma\" : true, \"tipoBono\" : \"PMM1\"} ] } , { \"nombre\" : \"SMS\", \"orden\" : 2, \"posicion\" : 4, \"descripcion\" : \"SMS\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 11498.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"SMS\", \"total_h\" : \"\", \"saldo_h\" : \"11498\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS: 11498\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A332\"} , { \"suma\" : true, \"tipoBono\" : \"A334\"} ] } ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";
        /// <summary>
        /// The last sample without monederosAgregados. The "Datos" aggregate lists A254 with suma
        /// false before PRD1 with suma true and holds PRD1's 3163625472 alone. "Llamadas" has four
        /// children, of which A537 (599980) and PMM1 (6000) count, giving 605980, while the two
        /// roaming children are excluded.
        /// </summary>
        private static readonly string NoMonederosAgregadosJson5 = "{ \"cliente\" : { \"msisdn\" : \"90000013\", \"plan\" : \"PLC290 - Plan GIGAnte Full 5 GB\", \"tipoPrepa\" : \"CtaCda\"} , \"monederos\" : [ { \"id\" : \"2\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo mes\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T04:01:22\"} , \"vencimiento_h\" : \"1\\/04\", \"detalleSaldo\" : \"Saldo mes: $0\"} , { \"id\" : \"4\", \"orden\" : 4, \"posicion\" : 1, \"descripcion\" : \"A Cybeno\", \"status\" : \"CA\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"A Cybeno: $0 vto. 1\\/01\"} , { \"id\" : \"5\", \"orden\" : 5, \"posicion\" : 1, \"descripcion\" : \"Extension de credito\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-31T04:01:22\"} , \"vencimiento_h\" : \"31\\/03\", \"detalleSaldo\" : \"Extension de credito: $0 vto. 31\\/03\"} , { \"id\" : \"6\", \"orden\" : 6, \"posicion\" : 1, \"descripcion\" : \"Excedentes\", \"status\" : \"AC\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 1500.0, \"saldo\" : 1500.0, \"consumo\" : 0.0, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Excedentes: $1500 vto. fin de mes\"} ] , \"bonos\" : [ { \"nombre\" : \"Datos del plan\", \"tipo\" : \"RemainingAmount\", \"orden\" : 40, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"A232\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"0 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos del plan: 0 KB vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 101, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A254\", \"total\" : null, \"saldo\" : 2147483648, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"2 GB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 2 GB vto. fin de mes.\"} , { \"nombre\" : \"SMS a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A334\", \"total\" : null, \"saldo\" : 10000.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"10000\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS a Cybeno: 10000 vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 99, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A355\", \"total\" : null, \"saldo\" : 100.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"100\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 100 vto. fin de mes.\"} , { \"nombre\" : \"Llamadas a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A537\", \"total\" : null, \"saldo\" : 599980.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"9999 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas a Cybeno: 9999 Min vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming: Entrantes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A571\", \"total\" : null, \"saldo\" : 6000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"100 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Entrantes: 100 Min vto. fin de mes.\"} , { \"nombre\" : \"Plan Roaming: Salientes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A575\", \"total\" : null, \"saldo\" : 6000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"100 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Salientes: 100 Min vto. fin de mes.\"} , { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-01T04:01:24\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"1\\/04 4:01\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} , { \"nombre\" : \"Bono reductor 50% amigos off net\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"AC31\", \"total\" : null, \"saldo\" : 500.0, \"consumo\" : null, \"unidad\" : \"%\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2030-07-11T00:00:00\"} , \"total_h\" : \"\", \"saldo_h\" : \"50%\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"11\\/07 0:00\", \"detalleSaldo\" : \"Bono reductor 50% amigos off net: 50% vto. 11\\/07 0:00\"} , { \"nombre\" : \"Paq. Min. Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PMM1\", \"total\" : null, \"saldo\" : 6000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-25T21:46:00\"} , \"total_h\" : \"\", \"saldo_h\" : \"100 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"25\\/03 21:46\", \"detalleSaldo\" : \"Paq. Min. Cybeno: 100 Min vto. 25\\/03 21:46\"} , { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"PRD1\", \"total\" : null, \"saldo\" : 3163625472, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-25T21:46:02\"} , \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 969 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"25\\/03 21:46\", \"detalleSaldo\" : \"Paq. de datos: 2 GB y 969 MB vto. 25\\/03 21:46\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 3163625472, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"2 GB y 969 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Datos: 2 GB y 969 MB.\", \"bonosHijos\" : [ { \"suma\" : false, \"tipoBono\" : \"A254\"} , { \"suma\" : true, \"tipoBono\" : \"PRD1\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 605980.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"10099 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas: 10099 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A537\"} , { \"suma\" : false, \"tipoBono\" : \"A571\"} , { \"suma\" : false, \"tipoBono\" : \"A575\"} , { \"suma\" : true, \"tipoBono\" : \"PMM1\"} ] } , { \"nombre\" : \"SMS\", \"orden\" : 2, \"posicion\" : 4, \"descripcion\" : \"SMS\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 10000.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"SMS\", \"total_h\" : \"\", \"saldo_h\" : \"10000\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS: 10000\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A334\"} , { \"suma\" : false, \"tipoBono\" : \"A355\"} ] } ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";

        /// <summary>
        /// Has a money aggregate, but it is named "Saldo personal" rather than "Saldo de dinero",
        /// so anything that picks the money aggregate by nombre will not find it here. tipoPrepa is
        /// "Multilinea". limites holds five ConsumptionOverTotal entries where saldo plus consumo
        /// equals total, e.g. 1995.33 + 4.67 = 2000.0, while detalleSaldo shows "$4", the integer
        /// part of consumo. The literal ends in "\r\n", which the parser skips as whitespace.
        /// </summary>
        private static readonly string NoSaldoDineroJson1 = "{ \"cliente\" : { \"msisdn\" : \"90000014\", \"plan\" : \"PLL086 - PYME GiGante 30 GB\", \"tipoPrepa\" : \"Multilinea\"} , \"monederos\" : [ { \"id\" : \"1\", \"orden\" : 2, \"posicion\" : 1, \"descripcion\" : \"Recarga\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-03T15:22:55\"} , \"vencimiento_h\" : \"3\\/05\", \"detalleSaldo\" : \"Recarga: $0 vto. 3\\/05\"} ] , \"monederosAgregados\" : [ { \"nombre\" : \"Saldo personal\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo personal\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-03T15:22:55\"} , \"vencimiento_h\" : \"3\\/05\", \"detalleSaldo\" : \"Saldo: $0.\", \"monederosHijos\" : [ { \"suma\" : true, \"id\" : \"1\"} ] } ] , \"bonos\" : [ { \"nombre\" : \"Datos del plan\", \"tipo\" : \"RemainingAmount\", \"orden\" : 40, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A232\", \"total\" : null, \"saldo\" : 13298613843, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"12 GB y 394 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos del plan: 12 GB y 394 MB vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 101, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A257\", \"total\" : null, \"saldo\" : 900557659, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"858 MB y 858 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 858 MB y 858 KB vto. fin de mes.\"} , { \"nombre\" : \"SMS a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 333, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A334\", \"total\" : null, \"saldo\" : 4194.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"4194\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS a Cybeno: 4194 vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming:\", \"tipo\" : \"RemainingAmount\", \"orden\" : 99, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A354\", \"total\" : null, \"saldo\" : 42.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"42\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming:: 42 vto. fin de mes.\"} , { \"nombre\" : \"Llamadas a Cybeno\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A537\", \"total\" : null, \"saldo\" : 250313.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"4171 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas a Cybeno: 4171 Min vto. fin de mes\"} , { \"nombre\" : \"Plan Roaming: Entrantes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A570\", \"total\" : null, \"saldo\" : 2516.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"41 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Entrantes: 41 Min vto. fin de mes.\"} , { \"nombre\" : \"Plan Roaming: Salientes\", \"tipo\" : \"RemainingAmount\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : true, \"tipoBono\" : \"A574\", \"total\" : null, \"saldo\" : 2516.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"vto. fin de mes.\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"41 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"vto. fin de mes.\", \"detalleSaldo\" : \"Plan Roaming: Salientes: 41 Min vto. fin de mes.\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 13298613843, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"12 GB y 394 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos: 12 GB y 394 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A232\"} , { \"suma\" : false, \"tipoBono\" : \"A257\"} ] } , { \"nombre\" : \"Llamadas\", \"orden\" : 1, \"posicion\" : 3, \"descripcion\" : \"Llamadas\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 250313.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"segundos\", \"total_h\" : \"\", \"saldo_h\" : \"4171 Min\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Llamadas: 4171 Min.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A537\"} , { \"suma\" : false, \"tipoBono\" : \"A570\"} , { \"suma\" : false, \"tipoBono\" : \"A574\"} ] } , { \"nombre\" : \"SMS\", \"orden\" : 2, \"posicion\" : 4, \"descripcion\" : \"SMS\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 4194.0, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"SMS\", \"total_h\" : \"\", \"saldo_h\" : \"4194\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"SMS: 4194\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"A334\"} , { \"suma\" : false, \"tipoBono\" : \"A354\"} ] } ] , \"limites\" : [ { \"id\" : 1, \"orden\" : 1, \"posicion\" : 0, \"descripcion\" : \"Consumo de Mminutos\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 1995.33, \"consumo\" : 4.67, \"visible\" : false, \"detalleSaldo\" : \"Consumo de Mminutos: $4 de $2000.\"} , { \"id\" : 2, \"orden\" : 2, \"posicion\" : 0, \"descripcion\" : \"Consumo de SMS\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 2000.0, \"consumo\" : 0.0, \"visible\" : false, \"detalleSaldo\" : \"Consumo de SMS: $0 de $2000.\"} , { \"id\" : 3, \"orden\" : 3, \"posicion\" : 0, \"descripcion\" : \"Consumo de Datos\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 1999.99, \"consumo\" : 0.01, \"visible\" : false, \"detalleSaldo\" : \"Consumo de Datos: $0 de $2000.\"} , { \"id\" : 4, \"orden\" : 4, \"posicion\" : 0, \"descripcion\" : \"Consumo de Contenidos\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 1000.0, \"saldo\" : 1000.0, \"consumo\" : 0.0, \"visible\" : false, \"detalleSaldo\" : \"Consumo de Contenidos: $0 de $1000.\"} , { \"id\" : 5, \"orden\" : 5, \"posicion\" : 0, \"descripcion\" : \"Consumo extra\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 1995.32, \"consumo\" : 4.68, \"visible\" : false, \"detalleSaldo\" : \"Consumo extra: $4 de $2000.\"} ] , \"publicidad\" : \"Gracias por tu consulta.\"} \r\n";
        /// <summary>
        /// A second "Saldo personal" sample with a single bono whose tipoBono is the all-digit
        /// string "1120", so tipoBono values cannot be assumed to start with a letter. Its limites
        /// follow the same rule: 1909.42 + 90.58 = 2000.0, shown as "$90". The literal ends in two
        /// spaces after the closing brace, which the parser accepts.
        /// </summary>
        private static readonly string NoSaldoDineroJson2 = "{ \"cliente\" : { \"msisdn\" : \"90000015\", \"plan\" : \"PLL038 - Plan PLL038\", \"tipoPrepa\" : \"Multilinea\"} , \"monederos\" : [ { \"id\" : \"1\", \"orden\" : 2, \"posicion\" : 1, \"descripcion\" : \"Recarga\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-04T12:18:54\"} , \"vencimiento_h\" : \"4\\/05\", \"detalleSaldo\" : \"Recarga: $0 vto. 4\\/05\"} ] , \"monederosAgregados\" : [ { \"nombre\" : \"Saldo personal\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo personal\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-04T12:18:54\"} , \"vencimiento_h\" : \"4\\/05\", \"detalleSaldo\" : \"Saldo: $0.\", \"monederosHijos\" : [ { \"suma\" : true, \"id\" : \"1\"} ] } ] , \"bonos\" : [ { \"nombre\" : \"Paq. de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"1120\", \"total\" : null, \"saldo\" : 8300572408, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"7 GB y 748 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Paq. de datos: 7 GB y 748 MB vto. fin de mes\"} ] , \"bonosAgregados\" : [ { \"nombre\" : \"Saldo de datos\", \"orden\" : 1, \"posicion\" : 2, \"descripcion\" : \"Datos\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 8300572408, \"consumo\" : null, \"visible\" : true, \"unidad\" : \"bytes\", \"total_h\" : \"\", \"saldo_h\" : \"7 GB y 748 MB\", \"consumo_h\" : \"\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"fin de mes\", \"vdate\" : null} , \"vencimiento_h\" : \"fin de mes\", \"detalleSaldo\" : \"Datos: 7 GB y 748 MB.\", \"bonosHijos\" : [ { \"suma\" : true, \"tipoBono\" : \"1120\"} ] } ] , \"limites\" : [ { \"id\" : 1, \"orden\" : 1, \"posicion\" : 0, \"descripcion\" : \"Consumo de Mminutos\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 1909.42, \"consumo\" : 90.58, \"visible\" : false, \"detalleSaldo\" : \"Consumo de Mminutos: $90 de $2000.\"} , { \"id\" : 2, \"orden\" : 2, \"posicion\" : 0, \"descripcion\" : \"Consumo de SMS\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 2000.0, \"consumo\" : 0.0, \"visible\" : false, \"detalleSaldo\" : \"Consumo de SMS: $0 de $2000.\"} , { \"id\" : 3, \"orden\" : 3, \"posicion\" : 0, \"descripcion\" : \"Consumo de Datos\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 2000.0, \"consumo\" : 0.0, \"visible\" : false, \"detalleSaldo\" : \"Consumo de Datos: $0 de $2000.\"} , { \"id\" : 4, \"orden\" : 4, \"posicion\" : 0, \"descripcion\" : \"Consumo de Contenidos\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 1000.0, \"saldo\" : 1000.0, \"consumo\" : 0.0, \"visible\" : false, \"detalleSaldo\" : \"Consumo de Contenidos: $0 de $1000.\"} , { \"id\" : 5, \"orden\" : 5, \"posicion\" : 0, \"descripcion\" : \"Consumo extra\", \"nombre\" : \"\", \"tipo\" : \"ConsumptionOverTotal\", \"total\" : 2000.0, \"saldo\" : 1909.42, \"consumo\" : 90.58, \"visible\" : false, \"detalleSaldo\" : \"Consumo extra: $90 de $2000.\"} ] , \"publicidad\" : \"Gracias por tu consulta.\"}  ";

        /// <summary>
        /// Has monederosAgregados but no bonosAgregados key, so the bonus aggregate collection
        /// stays at its model default. The money aggregate of 97.0 equals wallet id 1, its only
        /// child with suma true. The bonos list includes a Disclaimer entry with null saldo, which
        /// the ignore-null setting leaves unassigned.
        /// </summary>
        private static readonly string NoBonosAgregadosJson1 = "{ \"cliente\" : { \"msisdn\" : \"90000002\", \"plan\" : \"PLTTEX - Prepago Joven XD\", \"tipoPrepa\" : \"Prepago\"} , \"monederos\" : [ { \"id\" : \"1\", \"orden\" : 2, \"posicion\" : 1, \"descripcion\" : \"Recarga\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 97.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-29T14:21:47\"} , \"vencimiento_h\" : \"29\\/03\", \"detalleSaldo\" : \"Recarga: $97 vto. 29\\/03\"} , { \"id\" : \"3\", \"orden\" : 3, \"posicion\" : 1, \"descripcion\" : \"Promociones\", \"status\" : \"S0\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"Promociones: $0 vto. 1\\/01\"} , { \"id\" : \"4\", \"orden\" : 4, \"posicion\" : 1, \"descripcion\" : \"A Cybeno\", \"status\" : \"S0\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"A Cybeno: $0 vto. 1\\/01\"} ] , \"monederosAgregados\" : [ { \"nombre\" : \"Saldo de dinero\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 97.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-29T14:21:47\"} , \"vencimiento_h\" : \"29\\/03\", \"detalleSaldo\" : \"Saldo: $97.\", \"monederosHijos\" : [ { \"suma\" : true, \"id\" : \"1\"} ] } ] , \"bonos\" : [ { \"nombre\" : \"Paq. diario de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"BAU1\", \"total\" : null, \"saldo\" : 21104640, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"20 MB y 130 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"\", \"detalleSaldo\" : \"Paq. diario de datos: 20 MB y 130 KB vto. \"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU2\", \"total\" : null, \"saldo\" : 475136.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2031-07-27T15:52:15\"} , \"total_h\" : \"\", \"saldo_h\" : \"464 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"27\\/07 15:52\", \"detalleSaldo\" : \": 464 KB vto. 27\\/07 15:52\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";
        /// <summary>
        /// A body without bonosAgregados whose wallet and money aggregate carry a fractional 48.09,
        /// displayed in detalleSaldo as "$48". bonos holds only two Disclaimer entries and one SMS
        /// entry with empty nombre and null orden, so a consumer sorting by orden must handle a
        /// missing value.
        /// </summary>
        private static readonly string NoBonosAgregadosJson2 = "{ \"cliente\" : { \"msisdn\" : \"90000016\", \"plan\" : \"PLKBA3 - Plan Internet Fácil PP Kit\", \"tipoPrepa\" : \"Prepago\"} , \"monederos\" : [ { \"id\" : \"1\", \"orden\" : 2, \"posicion\" : 1, \"descripcion\" : \"Recarga\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 48.09, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-22T17:08:57\"} , \"vencimiento_h\" : \"22\\/05\", \"detalleSaldo\" : \"Recarga: $48 vto. 22\\/05\"} , { \"id\" : \"3\", \"orden\" : 3, \"posicion\" : 1, \"descripcion\" : \"Promociones\", \"status\" : \"S0\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"visible\" : false, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2038-01-01T23:59:59\"} , \"vencimiento_h\" : \"1\\/01\", \"detalleSaldo\" : \"Promociones: $0 vto. 1\\/01\"} ] , \"monederosAgregados\" : [ { \"nombre\" : \"Saldo de dinero\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 48.09, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-05-22T17:08:57\"} , \"vencimiento_h\" : \"22\\/05\", \"detalleSaldo\" : \"Saldo: $48.\", \"monederosHijos\" : [ { \"suma\" : true, \"id\" : \"1\"} ] } ] , \"bonos\" : [ { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-02T17:08:59\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"2\\/04 17:08\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"B810\", \"total\" : null, \"saldo\" : 5.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-06-21T17:08:59\"} , \"total_h\" : \"\", \"saldo_h\" : \"5\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"21\\/06 17:08\", \"detalleSaldo\" : \": 5 vto. 21\\/06 17:08\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";
        /// <summary>
        /// A body without bonosAgregados. Its bonos mix Disclaimer entries, entries with empty
        /// nombre and null orden, and a "segundos" entry of 60000.0 shown as "1000 Min", which is
        /// 60000 / 60. The money aggregate copies wallet id 1's 24.03.
        /// </summary>
        private static readonly string NoBonosAgregadosJson3 = "{ \"cliente\" : { \"msisdn\" : \"90000017\", \"plan\" : \"PLTTEF - PP Trae tu equipo F\", \"tipoPrepa\" : \"Prepago\"} , \"monederos\" : [ { \"id\" : \"1\", \"orden\" : 2, \"posicion\" : 1, \"descripcion\" : \"Recarga\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 24.03, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-03T15:28:10\"} , \"vencimiento_h\" : \"3\\/04\", \"detalleSaldo\" : \"Recarga: $24 vto. 3\\/04\"} ] , \"monederosAgregados\" : [ { \"nombre\" : \"Saldo de dinero\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 24.03, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-03T15:28:10\"} , \"vencimiento_h\" : \"3\\/04\", \"detalleSaldo\" : \"Saldo: $24.\", \"monederosHijos\" : [ { \"suma\" : true, \"id\" : \"1\"} ] } ] , \"bonos\" : [ { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-03T15:28:12\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"3\\/04 15:28\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"B810\", \"total\" : null, \"saldo\" : 460.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-06-22T15:28:12\"} , \"total_h\" : \"\", \"saldo_h\" : \"460\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"22\\/06 15:28\", \"detalleSaldo\" : \": 460 vto. 22\\/06 15:28\"} , { \"nombre\" : \"Paq. diario de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"BAU1\", \"total\" : null, \"saldo\" : 18108416, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"17 MB y 276 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"\", \"detalleSaldo\" : \"Paq. diario de datos: 17 MB y 276 KB vto. \"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU2\", \"total\" : null, \"saldo\" : 0.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2031-01-12T16:38:14\"} , \"total_h\" : \"\", \"saldo_h\" : \"0 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"12\\/01 16:38\", \"detalleSaldo\" : \": 0 KB vto. 12\\/01 16:38\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} , { \"nombre\" : \"Amigos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"BMIF\", \"total\" : null, \"saldo\" : 60000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-23T11:32:21\"} , \"total_h\" : \"\", \"saldo_h\" : \"1000 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23\\/04 11:32\", \"detalleSaldo\" : \"Amigos: 1000 Min vto. 23\\/04 11:32\"} ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";
        /// <summary>
        /// The last sample without bonosAgregados. It has the same mix of bono kinds as
        /// NoBonosAgregadosJson3, and its money aggregate is 100.0, copied from wallet id 1, the
        /// only wallet present.
        /// </summary>
        private static readonly string NoBonosAgregadosJson4 = "{ \"cliente\" : { \"msisdn\" : \"90000018\", \"plan\" : \"PLTTEF - PP Trae tu equipo F\", \"tipoPrepa\" : \"Prepago\"} , \"monederos\" : [ { \"id\" : \"1\", \"orden\" : 2, \"posicion\" : 1, \"descripcion\" : \"Recarga\", \"status\" : \"AC\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 100.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-19T12:30:34\"} , \"vencimiento_h\" : \"19\\/04\", \"detalleSaldo\" : \"Recarga: $100 vto. 19\\/04\"} ] , \"monederosAgregados\" : [ { \"nombre\" : \"Saldo de dinero\", \"orden\" : 1, \"posicion\" : 1, \"descripcion\" : \"Saldo\", \"tipo\" : \"RemainingAmount\", \"total\" : null, \"saldo\" : 100.0, \"consumo\" : null, \"visible\" : true, \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-19T12:30:34\"} , \"vencimiento_h\" : \"19\\/04\", \"detalleSaldo\" : \"Saldo: $100.\", \"monederosHijos\" : [ { \"suma\" : true, \"id\" : \"1\"} ] } ] , \"bonos\" : [ { \"nombre\" : \"Whatsapp gratis\", \"tipo\" : \"Disclaimer\", \"orden\" : 90, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"A955\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-03-30T12:30:35\"} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"30\\/03 12:30\", \"detalleSaldo\" : \"Whatsapp gratis activo.\"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"B810\", \"total\" : null, \"saldo\" : 5.0, \"consumo\" : null, \"unidad\" : \"SMS\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-06-18T12:30:35\"} , \"total_h\" : \"\", \"saldo_h\" : \"5\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"18\\/06 12:30\", \"detalleSaldo\" : \": 5 vto. 18\\/06 12:30\"} , { \"nombre\" : \"Paq. diario de datos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 111, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU1\", \"total\" : null, \"saldo\" : 26214400, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"25 MB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"\", \"detalleSaldo\" : \"Paq. diario de datos: 25 MB vto. \"} , { \"nombre\" : \"\", \"tipo\" : \"RemainingAmount\", \"orden\" : null, \"posicion\" : 1, \"visible\" : false, \"tipoBono\" : \"BAU2\", \"total\" : null, \"saldo\" : 512000.0, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2032-11-19T14:59:13\"} , \"total_h\" : \"\", \"saldo_h\" : \"500 KB\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"19\\/11 14:59\", \"detalleSaldo\" : \": 500 KB vto. 19\\/11 14:59\"} , { \"nombre\" : \"Pasaporte Cybeno\", \"tipo\" : \"Disclaimer\", \"orden\" : 100, \"posicion\" : 2, \"visible\" : false, \"tipoBono\" : \"BAUR\", \"total\" : null, \"saldo\" : null, \"consumo\" : null, \"unidad\" : \"bytes\", \"vencimiento\" : { \"vvisi\" : false, \"vtext\" : \"23:59 de Uruguay\", \"vdate\" : null} , \"total_h\" : \"\", \"saldo_h\" : \"\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"23:59 de Uruguay\", \"detalleSaldo\" : \"Pasaporte Cybeno activo. Vence 23.59hrs de Uruguay. Se reactiva si vuelves a usar Datos.\"} , { \"nombre\" : \"Amigos\", \"tipo\" : \"RemainingAmount\", \"orden\" : 222, \"posicion\" : 1, \"visible\" : true, \"tipoBono\" : \"BMIF\", \"total\" : null, \"saldo\" : 60000.0, \"consumo\" : null, \"unidad\" : \"segundos\", \"vencimiento\" : { \"vvisi\" : true, \"vtext\" : null, \"vdate\" : \"2019-04-20T12:30:35\"} , \"total_h\" : \"\", \"saldo_h\" : \"1000 Min\", \"consumo_h\" : \"\", \"vencimiento_h\" : \"20\\/04 12:30\", \"detalleSaldo\" : \"Amigos: 1000 Min vto. 20\\/04 12:30\"} ] , \"publicidad\" : \"Gracias por tu consulta.\"} ";

        /// <summary>
        /// Maps the phone number's final character to one of three fixed balances. The character is
        /// parsed with int.Parse, so it must be a digit 0–9: a non-digit throws FormatException, an
        /// empty string throws IndexOutOfRangeException when indexed, and null throws before
        /// anything is awaited. The one-second delay only suspends the caller asynchronously and
        /// blocks no thread.
        /// </summary>
        public async Task<Balance> GetBalanceAsync(string mobilePhone)
        {
            //For testing only!
            int lastNumber = int.Parse(mobilePhone[mobilePhone.Length - 1].ToString());

            //Simulate async call asyncronously waiting
            await Task.Delay(1000);

            // Both values branch on lastNumber % 3, so digits 0, 3, 6, 9 share a result, as do 1,
            // 4, 7 and 2, 5, 8. For "…9": 9 % 3 = 0 gives Cash 0 and Data 325.0 × 1024 × 1024 =
            // 340787200. For "…5": 5 % 3 = 2 gives Cash 133.0 and Data 0. The literal 0 in the
            // Cash branch is an int, but the conditional's type is double because of the other
            // branches. The multiplication applies to the already-chosen double, after the
            // parentheses.
            return new Balance
            {
                Cash = lastNumber % 3 == 0 ? 0 : (lastNumber % 3 == 1 ? 2536.8 : 133.0),
                Data = (lastNumber % 3 == 0 ? 325.0 : (lastNumber % 3 == 1 ? 139161.6 : 0.0)) * 1024 * 1024
            };
        }

        /// <summary>
        /// Produces a BalanceDetails by deserializing an embedded JSON body with fixed settings. No
        /// I/O happens, and the work runs synchronously before the returned task completes.
        /// </summary>
        public async Task<BalanceDetails> GetBalanceDetailsAsync(string mobilePhone)
        {
            // Settings for Json.NET. The camel-case resolver sets the JSON names for the model's
            // properties, and members are matched by name regardless of key order.
            // DateTimeZoneHandling.Utc marks vdate strings that carry no offset, such as those in
            // the samples, as UTC without shifting their clock time. NullValueHandling.Ignore
            // skips JSON nulls, so explicit nulls like "saldo": null or "bonosAgregados": null
            // leave the target property at its initialized value instead of overwriting it.
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore
            };
            // Adds Json.NET's StringEnumConverter, so enum-typed properties are read from, and
            // would be written as, their names as strings, for example "RemainingAmount", rather
            // than as numbers.
            settings.Converters.Add(new StringEnumConverter());

            // Deserializes NoMonederosAgregadosExceptionJson1, so the result has cliente, bonos,
            // publicidad and one errores entry, while the properties for monederos,
            // monederosAgregados and bonosAgregados keep their defaults because those keys are
            // absent. Task.FromResult wraps an already-computed value, so the await completes
            // immediately. Each call parses the string again and returns a new object graph, so
            // changing one result does not affect later ones. Malformed JSON or a value that
            // doesn't fit its target property would throw from DeserializeObject before the task
            // exists.
            return await Task.FromResult(JsonConvert.DeserializeObject<BalanceDetails>(NoMonederosAgregadosExceptionJson1, settings));
        }
    }
}
