using System;
using dalviLio.Data;
using Enterprise.Tests.Common;
using Xunit;

namespace Enterprise.Tests.DalviLio
{
  public class LicenceTests
  {
    /// <summary>Without the lift, the check refuses a caller whose assembly is not on its list (this test assembly).</summary>
    [Fact]
    public void The_check_refuses_an_assembly_not_on_its_list()
    {
      Licence.Restore();
      try
      {
        InvalidOperationException e = Assert.Throws<InvalidOperationException>(() => new DAL("Data Source=\"" + ArzDb.TempPath("sdf") + "\";"));
        Assert.Contains("Enterprise.Tests", e.Message);
      }
      finally
      {
        Licence.Lift();
      }
    }
  }
}
