namespace Clients.FennoFen.Models
{
    using Enums;
    using Newtonsoft.Json;
    using System;
    
    /// <summary>
    /// Body of the notify request. The JSON names are fixed by the attributes, and the status is
    /// written as a string through the enum's converter.
    /// </summary>
    public class CertificateNotification
    {
        /// <summary>
        /// Регистрационный идентификатор компании согласно выданному сертификату.
        /// </summary>
        [JsonProperty("partnerId")]
        public string PartnerId { get; set; }
        
        /// <summary>
        /// Промокод.
        /// </summary>
        [JsonProperty("promocode")]
        public string Promocode { get; set; }
        
        /// <summary>
        /// Статус промокода.
        /// </summary>
        [JsonProperty("promocodeStatus")]
        public PromocodeStatus PromocodeStatus { get; set; }
        
        /// <summary>
        /// Дата проставления статуса.
        /// </summary>
        [JsonProperty("time")]
        public DateTime Time { get; set; }
    }
}
