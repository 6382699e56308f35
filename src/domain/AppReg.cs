/*
 * Serializable record of one serial key registration, holding an order id, the key, a status code
 * and message, and activation, expiry and last-check timestamps.
 */
namespace Shareable.domain
{
    using System;

    [Serializable]
    public class AppReg
    {
        public int serialId { get; set; }
        public string orderId { get; set; }
        public string serialKey { get; set; }
        public string code { get; set; }
        public string message { get; set; }
        public DateTime lastActivationDate { get; set; }
        public DateTime expiredDate { get; set; }
        public DateTime lastCheckDate { get; set; }
    }
}
