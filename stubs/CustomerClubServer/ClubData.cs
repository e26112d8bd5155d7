// Stand-in for the customer club server (not served here): its data and the JSON shapes the kiosk site reads and sends.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace RalreVel.Kiosk.Stubs.CustomerClub
{
    public class ClubUser
    {
        public string CustomerId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    public class ClubDiscountCode
    {
        public string Code { get; set; }

        /// <summary>
        /// Credit the code still holds; each use deducts from it.
        /// </summary>
        public int Credit { get; set; }

        public string Phone { get; set; }
    }

    public class ClubData
    {
        public List<ClubUser> Users { get; set; } = new List<ClubUser>();

        public List<ClubDiscountCode> DiscountCodes { get; set; } = new List<ClubDiscountCode>();

        public static ClubData Load(string path)
        {
            return JsonConvert.DeserializeObject<ClubData>(File.ReadAllText(path)) ?? new ClubData();
        }
    }

    public class ResultDto<T>
    {
        public bool IsSuccessfull { get; set; }

        public string ErrorMessage { get; set; }

        public List<T> Results { get; set; } = new List<T>();
    }

    public class LoginCredential
    {
        public string CustomerId { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    public class LoginToken
    {
        public string Token { get; set; }
    }

    public class DiscountResult
    {
        public int RemainDiscount { get; set; }

        public string Phone { get; set; }
    }

    public class DefaultResult
    {
    }

    public class SetDiscountUsedRequest
    {
        public string DiscountCode { get; set; }

        public int InvoiceId { get; set; }

        public string Phone { get; set; }

        public int TotalPrice { get; set; }

        public int? UsedCredit { get; set; }
    }
}
