// Replacement for the auction sites' search APIs, and a plain stand-in for the vendor's
// registration and log API, for a machine that can't reach them. The project's code reaches it as
// an HTTP proxy (http_proxy=http://127.0.0.1:PORT), so requests arrive with the absolute URL in
// the request line and are routed by host.
// - A site's search request is answered from items.tsv: the items of that site that match the
//   keyword (every word, or any word where the request says so), the site's genre code and the
//   price range, sorted where asked, one page of the request's size, with the totals, in the XML
//   shape and encoding that site's plug-in reads.
// - The vendor's API records every request (stdout and the log file) and answers <code>100</code>.
//   A ranking request (page=Ranking) also gets <rank1>..<rank5>: the keywords of the keyword log
//   events (action=keyword) since the start, most searched first, ties in the order first seen.
// - Anything else gets a 404.
// Usage: mono WebApi.exe [port] [log file]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;

class Item
{
    public int Id;
    public string Mall, Category, Title, Seller;
    public int Price, Bids, BuyNow;
    public DateTime End, BidDate;
}

static class WebApi
{
    static readonly Dictionary<string, string> Malls = new Dictionary<string, string>
    {
        { "api.auctions-yahoo.example", "yahoo" },
        { "api.auction-rakuten.example", "rakuten" },
        { "api.bidders.example", "bidders" },
        { "api.mbok.example", "mbok" },
        { "api.yahoo-history.example", "yahoo-history" },
        { "api.rakuten-history.example", "rakuten-history" },
        { "api.bidders-history.example", "bidders-history" },
    };
    static readonly string[] VendorHosts = { "api.bidlookup.example", "api.toolbar-service.example" };
    static readonly Encoding EucJp = Encoding.GetEncoding("euc-jp");
    static List<Item> items;
    static string logFile;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8088;
        logFile = args.Length > 1 ? args[1] : "webapi.log";
        items = Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "items.tsv"), DateTime.Now);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("WebApi: " + items.Count + " items, listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
        }
    }

    static List<Item> Load(string path, DateTime now)
    {
        var list = new List<Item>();
        foreach (string line in File.ReadAllLines(path).Where(l => l.Length > 0 && l[0] != '#').Skip(1))
        {
            string[] f = line.Split('\t');
            list.Add(new Item
            {
                Id = 10000 + list.Count, Mall = f[0], Category = f[1], Title = f[2],
                Price = int.Parse(f[3]), Bids = int.Parse(f[4]), BuyNow = int.Parse(f[5]),
                End = now.AddHours(int.Parse(f[6])), Seller = f[7],
                BidDate = f[8] == "" ? DateTime.MinValue : DateTime.ParseExact(f[8], "yyyy-MM-dd", CultureInfo.InvariantCulture),
            });
        }
        return list;
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                if (request.Length < 2)
                    return;
                string host = "", line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                        host = line.Substring(5).Trim();
                }
                Uri uri = request[1].StartsWith("http") ? new Uri(request[1]) : new Uri("http://" + host + request[1]);
                Answer(stream, uri);
            }
            catch (Exception e)
            {
                Console.WriteLine("WebApi: " + e.Message);
            }
        }
    }

    static void Answer(Stream stream, Uri uri)
    {
        NameValueCollection q = HttpUtility.ParseQueryString(uri.Query, Encoding.UTF8);
        string mall;
        if (VendorHosts.Contains(uri.Host))
        {
            Record(uri.ToString());
            if (q["action"] == "keyword")
                lock (searched)
                    searched.Add(q["keyword"] ?? "");
            Write(stream, 200, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><response><code>100</code>"
                + (q["page"] == "Ranking" ? Ranking() : "") + "</response>", Encoding.UTF8);
        }
        else if (Malls.TryGetValue(uri.Host, out mall))
        {
            Write(stream, 200, Search(mall, uri.AbsolutePath, q), mall == "yahoo" || mall == "rakuten" || mall == "bidders" ? Encoding.UTF8 : EucJp);
        }
        else
        {
            Write(stream, 404, "not found", Encoding.UTF8);
        }
    }

    static void Record(string url)
    {
        lock (Malls)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + url;
            Console.WriteLine(line);
            File.AppendAllText(logFile, line + "\n");
        }
    }

    // The keywords of the keyword log events, in the order they arrived.
    static readonly List<string> searched = new List<string>();

    // Up to five of the keywords searched so far, most searched first; GroupBy keeps the order
    // first seen and OrderByDescending keeps it for ties.
    static string Ranking()
    {
        lock (searched)
            return string.Concat(searched.GroupBy(k => k).OrderByDescending(g => g.Count()).Take(5)
                .Select((g, i) => "<rank" + (i + 1) + ">" + E(g.Key) + "</rank" + (i + 1) + ">"));
    }

    static void Write(Stream stream, int status, string body, Encoding enc)
    {
        byte[] data = enc.GetBytes(body);
        string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: text/xml; charset=" + enc.WebName
            + "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
        byte[] h = Encoding.ASCII.GetBytes(head);
        stream.Write(h, 0, h.Length);
        stream.Write(data, 0, data.Length);
    }

    static int Int(string s, int dflt)
    {
        int v;
        return int.TryParse(s, out v) ? v : dflt;
    }

    static string Search(string mall, string path, NameValueCollection q)
    {
        string query = q["query"] ?? q["orquery"] ?? "";
        bool any = q["type"] == "any" || q["type"] == "1";
        string[] words = query.Split(new[] { ' ', '\u3000' }, StringSplitOptions.RemoveEmptyEntries);
        string category = q["category"];
        int min = Int(q["min"], 0), max = Int(q["max"], 0);
        List<Item> hits = items.Where(i => i.Mall == mall
            && (string.IsNullOrEmpty(category) || i.Category == category)
            && (words.Length == 0 || (any ? words.Any(w => i.Title.Contains(w)) : words.All(w => i.Title.Contains(w))))
            && (min == 0 || i.Price >= min) && (max == 0 || i.Price <= max)).ToList();

        string sort = q["sort"] ?? "", order = q["order"] ?? "";
        if (sort != "")
        {
            string key = sort.TrimStart('+', '-');
            Func<Item, long> by = key == "end" || key == "endTime" || key == "d" ? (Func<Item, long>)(i => i.End.Ticks)
                : key == "bid" || key == "bidCount" || key == "b" ? (Func<Item, long>)(i => i.Bids) : (i => i.Price);
            bool desc = sort.StartsWith("-") || (!sort.StartsWith("+") && order != "a" && order != "1");
            hits = (desc ? hits.OrderByDescending(by) : hits.OrderBy(by)).ToList();
        }

        int count = Math.Max(1, Int(q["count"], 50)), page = Math.Max(1, Int(q["page"], 1));
        int totalPage = (hits.Count + count - 1) / count;
        List<Item> shown = hits.Skip((page - 1) * count).Take(count).ToList();
        var x = new StringBuilder();
        switch (mall)
        {
            case "yahoo": Yahoo(x, path.EndsWith("CategoryLeaf") ? "AuctionCategoryLeaf" : "AuctionSearchResult", hits.Count, totalPage, shown); break;
            case "rakuten": Rakuten(x, hits.Count, totalPage, shown); break;
            case "bidders": Bidders(x, hits.Count, shown); break;
            default: History(x, mall, hits.Count, totalPage, page, shown); break;
        }
        return x.ToString();
    }

    static string E(object value)
    {
        return SecurityElement.Escape(value.ToString());
    }

    static string ItemUrl(Item i)
    {
        switch (i.Mall.Replace("-history", ""))
        {
            case "yahoo": return "http://page.auctions.yahoo.co.jp/jp/auction/x" + i.Id;
            case "rakuten": return "http://item.rakuten.co.jp/" + i.Seller + "/a" + i.Id + "/";
            case "bidders": return "http://www.bidders.co.jp/pitem/" + i.Id;
            default: return "http://www.mbok.jp/item/item_" + i.Id + ".html";
        }
    }

    static string ImageUrl(Item i)
    {
        return "http://img.webapi.example/" + i.Mall + "/" + i.Id + ".jpg";
    }

    static void Yahoo(StringBuilder x, string root, int total, int totalPage, List<Item> shown)
    {
        x.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><" + root + " xmlns=\"urn:yahoo:jp:auc\" totalAuctions=\"" + total
            + "\" totalFAuctions=\"0\" totalPage=\"" + totalPage + "\">");
        foreach (Item i in shown)
        {
            x.Append("<item><title>" + E(i.Title) + "</title><price>" + i.Price + "</price><seller><id>" + i.Seller
                + "</id><itemlist>http://auctions.yahoo.co.jp/jp/show/aucinfo?userID=" + i.Seller + "</itemlist><rating>http://rating.auctions.yahoo.co.jp/jp/show/rating?userID="
                + i.Seller + "</rating></seller><url>" + ItemUrl(i) + "</url><img>" + ImageUrl(i) + "</img><endtime>"
                + i.End.ToString("M月d日 H時m分", CultureInfo.InvariantCulture) + "</endtime><bids>" + i.Bids + "</bids><bidorbuy>"
                + (i.BuyNow > 0 ? i.BuyNow.ToString() : "") + "</bidorbuy><reserved></reserved><option><freeshipping>"
                + (i.Id % 3 == 0 ? "1" : "") + "</freeshipping><store></store></option></item>");
        }
        x.Append("</" + root + ">");
    }

    static void Rakuten(StringBuilder x, int total, int totalPage, List<Item> shown)
    {
        x.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Response><Body><AuctionItemSearch><count>" + total + "</count><pageCount>"
            + totalPage + "</pageCount><Items>");
        foreach (Item i in shown)
        {
            x.Append("<Item><itemName>" + E(i.Title) + "</itemName><itemCode>" + i.Seller + ":" + i.Id + "</itemCode><itemPrice>" + i.Price
                + "</itemPrice><shopName>" + i.Seller + "</shopName><genreId>" + i.Category + "</genreId><affiliateUrl>" + ItemUrl(i)
                + "</affiliateUrl><imageFlag>1</imageFlag><mediumImageUrl>" + ImageUrl(i) + "</mediumImageUrl><itemUrl>" + ItemUrl(i)
                + "</itemUrl><endTime>" + i.End.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "</endTime><bidCount>"
                + i.Bids + "</bidCount><minPrice>" + i.Price + "</minPrice><creditCardFlag>1</creditCardFlag><postageFlag>0</postageFlag></Item>");
        }
        x.Append("</Items></AuctionItemSearch></Body></Response>");
    }

    static void Bidders(StringBuilder x, int total, List<Item> shown)
    {
        x.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><ListingInfo><TotalCount>" + total + "</TotalCount>");
        foreach (Item i in shown)
        {
            x.Append("<ItemInfo><ExhibitorId>" + i.Seller + "</ExhibitorId><TradeMark></TradeMark><ItemNo>" + i.Id + "</ItemNo><ItemName>"
                + E(i.Title) + "</ItemName><CurrentPrice>" + i.Price + "</CurrentPrice><CategoryId>" + i.Category + "</CategoryId><CategoryPath></CategoryPath><ImageUrl>"
                + ImageUrl(i) + "</ImageUrl><JanCode></JanCode><EndDate>" + i.End.ToString("M/d H:m", CultureInfo.InvariantCulture) + "</EndDate><BidNum>" + i.Bids
                + "</BidNum><AuctionType>" + (i.BuyNow > 0 ? "FL" : "NM") + "</AuctionType></ItemInfo>");
        }
        x.Append("</ListingInfo>");
    }

    // The history sites and mbok share one response shape; mbok adds the current page and each
    // item's remaining time, the history sites the day it was won and its bid count.
    static void History(StringBuilder x, string mall, int total, int totalPage, int page, List<Item> shown)
    {
        x.Append("<?xml version=\"1.0\" encoding=\"EUC-JP\"?><apiResponse><results><result><itemSearchResult><itemCount>" + total
            + "</itemCount><totalPage>" + totalPage + "</totalPage><currentPage>" + page + "</currentPage></itemSearchResult></result></results><itemList>");
        foreach (Item i in shown)
        {
            x.Append("<item><title>" + E(i.Title) + "</title><price>" + i.Price + "</price><url>" + ItemUrl(i) + "</url><thumbnailUrl>" + ImageUrl(i) + "</thumbnailUrl>");
            if (mall == "mbok")
            {
                TimeSpan left = i.End - DateTime.Now;
                x.Append(left.TotalHours < 1 ? "<limit unit=\"min\">" + Math.Max(0, (int)left.TotalMinutes)
                    : left.TotalHours < 48 ? "<limit unit=\"hour\">" + (int)left.TotalHours : "<limit unit=\"day\">" + (int)left.TotalDays);
                x.Append("</limit>");
            }
            else
            {
                x.Append("<bidDate>" + i.BidDate.ToString("M月d日", CultureInfo.InvariantCulture) + "</bidDate><bid>" + i.Bids + "</bid>");
            }
            x.Append("</item>");
        }
        x.Append("</itemList></apiResponse>");
    }
}
