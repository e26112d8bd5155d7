/*
 * Tests the resource routes that serve stored files and image paths through the in-memory Site.
 * The first test writes a file under a temporary folder, points the KioskImagePath app setting at
 * it and fetches it by name. The second sets KioskImagePath as a stored setting and reads a
 * content category's image path before and after a file is stored for it.
 */
using System;
using System.IO;
using System.Net;
using RalreVel.Kiosk.Core.Domain.Resource;
using RalreVel.Kiosk.Core.Enums;
using Xunit;

namespace RalreVel.Kiosk.Tests.WebServer
{
    [Collection("Database")]
    public class ResourceApiTests
    {
        private readonly DatabaseFixture _db;

        public ResourceApiTests(DatabaseFixture db)
        {
            _db = db;
            Site.Start();
        }

        [Fact]
        public void ResourceServesTheStoredPictureWithItsContentType()
        {
            // The fixture's folder holds the test files, so the picture is written outside the
            // site's own tree.
            var folder = Directory.CreateDirectory(Path.Combine(_db.Folder, "repo")).FullName;
            Site.SetAppSetting("KioskImagePath", folder);
            var name = Guid.NewGuid().ToString("N");
            // The stored file is named <name>.<FileFormat>; the row added below must match it.
            File.WriteAllBytes(Path.Combine(folder, name + ".png"), new byte[] { 1, 2, 3 });
            Site.Add(new ContentFile { Name = name, FileFormat = "png", FileContentType = "image/png", ContentType = ContentType.Picture });

            var response = Site.Get("resource/" + name);

            // The response carries the row's FileContentType and the file's exact bytes.
            Assert.Equal("image/png", response.Content.Headers.ContentType.MediaType);
            Assert.Equal(new byte[] { 1, 2, 3 }, response.Content.ReadAsByteArrayAsync().Result);
            // A name with no stored row answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Site.Get("resource/no-such-name").StatusCode);
        }

        [Fact]
        public void ContentCategoryImageIsTheStoredFileElseTheDefaultLogo()
        {
            Site.SetSetting("KioskImagePath", "images\\repo");
            // With no file stored for MenuHeader the route returns the default logo path.
            Assert.Equal("/images/store-logo.png", (string)Site.Get("image/content/category/MenuHeader").Json());

            Site.Add(new ContentFile { Name = "header", FileFormat = "jpg", ContentCategory = ContentCategory.MenuHeader });
            // The category is given here by its number, 5, and the path joins the KioskImagePath
            // setting with name.format.
            Assert.Equal("images\\repo\\header.jpg", (string)Site.Get("image/content/category/5").Json());
        }
    }
}
