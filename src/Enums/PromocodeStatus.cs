/*
 * Promocode status values. StringEnumConverter together with EnumMember reads and writes them in
 * JSON as the strings "used" and "active", not as numbers.
 */
namespace Clients.FennoFen.Enums
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Runtime.Serialization;

    [JsonConverter(typeof(StringEnumConverter))]
    public enum PromocodeStatus
    {
        /// <summary>
        /// Использован.
        /// </summary>
        [EnumMember(Value = "used")]
        Used,
        
        /// <summary>
        /// Активен.
        /// </summary>
        [EnumMember(Value = "active")]
        Active
    }
}
