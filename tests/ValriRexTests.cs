/*
 * Checks the Folders path helpers, which create some project folders on request, cache a home
 * folder in StMyDocs, and the SiteLinks builders.
 */
using System;
using System.IO;
using ValriRex.Constants;
using Xunit;

public class ValriRexTests
{
    [Fact]
    public void FoldersCreateProjectFoldersOnDemand()
    {
        string project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        try
        {
            // These three getters create their folders. GetProject_Temp only returns a path and
            // creates nothing.
            Assert.True(Directory.Exists(Folders.GetProject_PopupsV2BaseScripts(project)));
            Assert.True(Directory.Exists(Folders.GetProject_ModulesAutomatic(project)));
            Assert.True(Directory.Exists(Folders.GetProject_Output(project)));
            string temp = Folders.GetProject_Temp(project);
            Assert.Equal(Path.Combine(project, "Temp"), temp);
            Assert.False(Directory.Exists(temp));
            Assert.Equal(Path.Combine(project, "Projects"), Folders.GetProjectsFolder(project));

            // StMyDocs is static, so it is cleared before and after the test to keep a cached home
            // folder from crossing between tests.
            Folders.StMyDocs = null;
            string home = Folders.GetHomeFolder(project);
            Assert.StartsWith(project, home);
            Assert.True(Directory.Exists(home));
            // The first working folder is kept for later calls.
            Assert.Equal(home, Folders.GetHomeFolder(Path.GetTempPath()));
        }
        finally
        {
            Folders.StMyDocs = null;
            Directory.Delete(project, true);
        }
    }

    [Fact]
    public void SiteLinksNameTheProject()
    {
        var id = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
        // The Guid is written without hyphens in the ProjectId query value.
        Assert.Equal("http://vendor-portal.example/Vendor/Project/Details?ProjectId=0f8fad5bd9cb469fa16570867728950e", SiteLinks.EditProject(id));
        Assert.EndsWith("/Vendor/Project/Product-Versions?ProjectId=0f8fad5bd9cb469fa16570867728950e", SiteLinks.ManageProjectVersions(id));
    }
}
