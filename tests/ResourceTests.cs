/*
 * Checks that both resource tables can be queried and that an unknown key yields null instead of
 * throwing.
 */
using Autodesk.Gis.Resource;
using Xunit;

public class ResourceTests
{
    [Fact]
    public void BothTablesLoadAndAnAbsentKeyAnswersNull()
    {
        Assert.Null(OurResources.GetString(ResourceFile.GeometryStrings, "absent"));
        Assert.Null(OurResources.GetString(ResourceFile.MapCoordSysStrings, "absent", false));
    }
}
