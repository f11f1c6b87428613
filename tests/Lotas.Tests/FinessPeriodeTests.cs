using System.IO;
using Quatevia.FinessPeriode;
using Xunit;

namespace Quatevia.Lotas.Tests
{
    public class FinessPeriodeTests
    {
        [Fact]
        public void AutorisationPeriode0_RefuseSansListeOuFinessAbsentDeLaListe()
        {
            string repertoire = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(repertoire);
            var periode = new Periode0();

            // With no FINESS.LST in the folder, both checks refuse.
            Assert.False(periode.AutorisationPeriode0("750000001", repertoire));
            Assert.False(periode.AutoriseFiness(repertoire));

            // Even with the FINESS itself in the list, authorisation stays refused. ListFiness
            // keeps both lines, including the 32-character one.
            File.WriteAllLines(Path.Combine(repertoire, "FINESS.LST"), new[] { "0123456789ABCDEF0123456789ABCDEF", "750000001" });
            Assert.False(periode.AutorisationPeriode0("750000001", repertoire));
            Assert.Equal(2, periode.ListFiness.Count);
            Assert.False(periode.AutorisationPeriode0(string.Empty, repertoire));
        }
    }
}
