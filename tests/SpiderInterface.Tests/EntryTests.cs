/*
 * xUnit tests that fix how RequestEntry and ResponseEntry store and read values. Lookups in
 * properties, headers and the response indexer ignore key case, and TryGetProperty converts a
 * stored value to the type of the supplied default or returns that default. Clone copies every
 * field while giving the copy its own property storage. Each test builds a fresh entry, so no
 * state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace SpiderInterface.Tests
{
    public class RequestEntryTests
    {
        [Fact]
        public void PropertiesAndHeadersIgnoreCase()
        {
            RequestEntry request = new RequestEntry();
            request.Properties["Depth"] = 2;
            request.Headers["User-Agent"] = "spider";
            // The reads use a different case from the writes on purpose.
            Assert.Equal(2, request.Properties["DEPTH"]);
            Assert.Equal("spider", request.Headers["user-agent"]);
        }

        [Fact]
        public void TryGetPropertyIntReadsNumbersElseDefault()
        {
            RequestEntry request = new RequestEntry();
            request.Properties["text"] = "42";
            request.Properties["number"] = 7;
            request.Properties["word"] = "many";
            // The string "42" is parsed to 42 by the int overload, and the key "Text" still
            // matches "text".
            Assert.Equal(42, request.TryGetProperty("Text", 0));
            Assert.Equal(7, request.TryGetProperty("number", 0));
            Assert.Equal(-1, request.TryGetProperty("missing", -1));
            // A value that cannot be parsed returns the default -1 instead of failing.
            Assert.Equal(-1, request.TryGetProperty("word", -1));
        }

        [Fact]
        public void TryGetPropertyStringReadsTextElseDefault()
        {
            RequestEntry request = new RequestEntry();
            request.Properties["page"] = 3;
            // The string overload turns the stored int 3 into "3".
            Assert.Equal("3", request.TryGetProperty("PAGE", "none"));
            Assert.Equal("none", request.TryGetProperty("missing", "none"));
        }
    }

    public class ResponseEntryTests
    {
        [Fact]
        public void IndexerReadsWhatWasSetInAnyCase()
        {
            ResponseEntry response = new ResponseEntry();
            response["Title"] = "List";
            Assert.Equal("List", response["TITLE"]);
            // A missing key reads as null rather than raising an error.
            Assert.Null(response["missing"]);
        }

        [Fact]
        public void TryGetPropertyReadsStoredValueElseDefault()
        {
            Uri home = new Uri("http://example.com/");
            ResponseEntry response = new ResponseEntry();
            response["ok"] = true;
            response["count"] = "5";
            response["name"] = "list";
            response["home"] = home;
            Assert.True(response.TryGetProperty("OK", false));
            Assert.False(response.TryGetProperty("missing", false));
            // "5" parses to 5, while "list" cannot be parsed, so the int default 9 comes back.
            Assert.Equal(5, response.TryGetProperty("Count", 0));
            Assert.Equal(9, response.TryGetProperty("name", 9));
            Assert.Equal("list", response.TryGetProperty("NAME", ""));
            Assert.Equal("none", response.TryGetProperty("missing", "none"));
            // For a reference type, the very same stored instance is returned.
            Assert.Same(home, response.TryGetProperty<Uri>("Home", null));
            Assert.Null(response.TryGetProperty<Uri>("missing", null));
        }

        [Fact]
        public void CloneCopiesFieldsAndOwnsItsProperties()
        {
            ResponseEntry response = new ResponseEntry();
            response.Method = "GET";
            response.ContentType = "text/html";
            response.RawText = "<html></html>";
            response.Referer = "http://example.com/";
            response.ResponseUri = new Uri("http://example.com/list");
            response.ContentEncoding = "gzip";
            response.StatusCode = HttpStatusCode.NotFound;
            response.Url = "http://example.com/list";
            // A later assertion expects the copy's indexer to return this header value when asked
            // with the key "server".
            response.Headers = new Dictionary<string, string> { { "Server", "test" } };
            response["depth"] = 1;

            ResponseEntry copy = response.Clone();
            // Writing only to the copy is what lets the last assertion prove the two entries keep
            // separate properties.
            copy["extra"] = "x";

            Assert.Equal("GET", copy.Method);
            Assert.Equal("text/html", copy.ContentType);
            Assert.Equal("<html></html>", copy.RawText);
            Assert.Equal("http://example.com/", copy.Referer);
            Assert.Equal(response.ResponseUri, copy.ResponseUri);
            Assert.Equal("gzip", copy.ContentEncoding);
            Assert.Equal(HttpStatusCode.NotFound, copy.StatusCode);
            Assert.Equal("http://example.com/list", copy.Url);
            // Headers are shared by reference between original and copy, unlike the property
            // storage.
            Assert.Same(response.Headers, copy.Headers);
            Assert.Equal(1, copy["DEPTH"]);
            Assert.Equal("test", copy["server"]);
            // The value added to the copy must not appear on the original.
            Assert.Null(response["extra"]);
        }
    }
}
