/*
 * Declares two hooks, one taking a RequestEntry and one a ResponseEntry.
 */
namespace SpiderInterface
{
    public interface IHTTPTamper
    {
        void BeforeRequest(RequestEntry request);

        void AfterResponse(ResponseEntry response);
    }
}
