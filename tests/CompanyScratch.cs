using System;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;
public class CompanyScratch
{
    readonly ITestOutputHelper o; public CompanyScratch(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Explore()
    {
        foreach (int seed in new[] { 10, 11, 12 })
        {
            Scene.Build(seed); Engine.Step();
            ((InputField)Scene.Names["PlayerNameInput"]).text = "A";
            ((ButtonEvent)Scene.Names["NameConfirm"]).Player_ChangeName();
            DataManager.Instance.isNew = false;
            var sw = System.Diagnostics.Stopwatch.StartNew();
            for (int t = 0; t < 12; t++)
            {
                Engine.Run(300);
                string line = $"seed {seed} t={Engine.Now:0} ms={sw.ElapsedMilliseconds} listed={MarketManager.Instance.MALocalMarket.Count} |";
                foreach (var r in GroupManager.Instance.Competitor)
                    line += $" L{r.MyCompany.BuildingNumber} g{r.MyCompany.CompanyGame.Count} c{r.MyCompany.CompanyCash:0} v{r.MyCompany.CompanyValue:0} ma{r.MyCompany.CompanyMACost:0} {(MarketManager.Instance.MALocalMarket.Contains(r.MyCompany)?"*":"")};";
                o.WriteLine(line);
            }
            o.WriteLine("exc " + Engine.Exceptions.Count + " " + (Engine.Exceptions.Count > 0 ? Engine.Exceptions[0].ToString() : ""));
        }
    }
}
