namespace General.Extensions
{
    using RestSharp;
    using Serilog;

    public static class RestClientExtensions
    {
        /// <summary>
        /// Runs the request synchronously, logs its outcome with the given logger and returns the
        /// response as it came.
        /// </summary>
        public static RestResponse Execute(this RestClient client, RestRequest request, ILogger logger)
        {
            var response = client.Execute(request);

            if (response.ErrorException != null)
            {
                logger.Error(response.ErrorException, "The request ended with an error: {ErrorMessage}", response.ErrorException.Message);
            }
            else
            {
                logger.Information("{Method} {Uri} answered {StatusCode}", request.Method, response.ResponseUri, response.StatusCode);
            }

            return response;
        }
    }
}
