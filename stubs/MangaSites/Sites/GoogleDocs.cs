// Stands in for docs.google.com (the licence document, the statistics and donation forms): it always refuses.
namespace MangaSites
{
    public class GoogleDocs : Site
    {
        public override string[] Hosts
        {
            get { return new string[] { "docs.google.com" }; }
        }

        public override Reply Handle(Request req)
        {
            Reply reply = Reply.Html("<html><head><title>Access denied</title></head><body><h1>Access denied</h1><p>You need permission.</p></body></html>");
            reply.Status = 403;
            return reply;
        }
    }
}
