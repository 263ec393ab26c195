/*
 * Checks, without a host, how ApiService maps the host's WCF reply types to its COM classes.
 * Values the reply leaves out get fixed defaults. A TryItAgain error throws unless the caller
 * passes false. Error and warning codes keep their numbers.
 */
using System;
using Xunit;

namespace ZpsCOMLib.Tests
{
    /// <summary>
    /// The rules by which ApiService turns the host's replies into its COM classes.
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void ToItem_MissingValuesBecomeDefaultsAndNulls()
        {
            Item item = new ApiService().ToItem(new WcfService.Item { Id = "id", Type = WcfService.ItemType.File, FileType = WcfService.FileType.Video });

            // A missing Index becomes -1 rather than null, and missing times become
            // DateTime.MinValue, so a COM caller always gets a plain value.
            Assert.Equal(-1, item.Index);
            Assert.Equal(DateTime.MinValue, item.CreateTime);
            Assert.Equal(DateTime.MinValue, item.ModifyTime);
            Assert.Equal(ItemType.File, item.Type);
            Assert.Equal(FileType.Video, item.FileType);
            Assert.Null(item.AllowedOperations);
            Assert.Null(item.CustomOperations);
            Assert.Null(item.ImageInfo);
            Assert.Null(item.Icons);
            Assert.Null(item.Sorting);
            Assert.Null(item.AltStreams);
        }

        [Fact]
        public void ToResponse_TryItAgainThrowsUnlessTold()
        {
            ApiService api = new ApiService();
            WcfService.Response reply = new WcfService.Response { Error = new WcfService.Error { Code = WcfService.ErrorCode.TryItAgain, Message = "busy" } };

            // By default TryItAgain surfaces as an exception. Passing false turns it into an
            // ordinary Error in the response, message included.
            Assert.Throws<TryItAgainException>(() => api.ToResponse(reply));
            Response response = api.ToResponse(reply, false);
            Assert.Equal(ErrorCode.TryItAgain, response.Error.Code);
            Assert.Equal("busy", response.Error.Message);
        }

        [Fact]
        public void ToResponse_CodesKeepTheirNumbers()
        {
            Response response = new ApiService().ToResponse(new WcfService.Response
            {
                Timestamp = 42,
                Error = new WcfService.Error { Code = WcfService.ErrorCode.AccessDenied },
                Warning = new WcfService.Error { Code = WcfService.ErrorCode.Renamed },
                OpenUrl = new WcfService.OpenUrl { Url = "http://localhost/x", Width = 3 },
                Result = "result"
            });

            // AccessDenied must come out as 10 and Renamed as 100000, so renumbering either enum
            // on one side breaks this test.
            Assert.Equal(10, (int)response.Error.Code);
            Assert.Equal(100000, (int)response.Warning.Code);
            Assert.Equal(42, response.Timestamp);
            Assert.Equal(3, response.OpenUrl.Width);
            Assert.Equal("result", response.Result);
        }
    }
}
