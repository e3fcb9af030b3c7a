/*
 * Calls the CRS CreateNewReservation web method over SOAP and checks the reservation table. Two
 * reservations must get different confirmation numbers, each stored with the fields sent. XML
 * whose root is not PegasusEntity must come back as a SOAP fault without adding a row.
 */
using System.Threading.Tasks;
using Xunit;
using static alteZa.Tests.Soap;

namespace alteZa.Tests
{
    public class CrsTests
    {
        static Task<string> Create(string entityXml) => Call(CrsPath, CrsNs, "CreateNewReservation", null, "pPegasusEntity", entityXml);

        /// <summary>
        /// Builds the XML that XmlSerializer reads into PegasusEntity, with a fixed property and
        /// fixed stay dates.
        /// </summary>
        static string Entity(string first, string last) =>
            $"<PegasusEntity><PropertyID>P1</PropertyID><FirstName>{first}</FirstName><LastName>{last}</LastName>" +
            "<ArrivalDate>2026-12-20</ArrivalDate><DepartureDate>2026-12-23</DepartureDate></PegasusEntity>";

        [Fact]
        public async Task EachReservationGetsItsOwnConfirmationNumber()
        {
            int first = int.Parse(await Create(Entity("Ada", "Lovelace")));
            int second = int.Parse(await Create(Entity("Alan", "Turing")));
            Assert.NotEqual(first, second);
            Assert.Equal(1, Count("SELECT count(*) FROM reservation WHERE confirmationno = $1 AND firstname = 'Ada' AND lastname = 'Lovelace' AND propertyid = 'P1' AND arrivaldate = '2026-12-20' AND departuredate = '2026-12-23'", first));
            Assert.Equal(1, Count("SELECT count(*) FROM reservation WHERE confirmationno = $1 AND firstname = 'Alan' AND lastname = 'Turing'", second));
        }

        [Fact]
        public async Task TextThatIsNoEntityIsAFaultAndStoresNothing()
        {
            // Counting before and after, rather than expecting zero, lets the test pass on a table
            // that already holds rows.
            long before = Count("SELECT count(*) FROM reservation");
            Assert.Contains("soap:Fault", await Create("<Guest><Name>Nobody</Name></Guest>"));
            Assert.Equal(before, Count("SELECT count(*) FROM reservation"));
        }
    }
}
