// Stand-in for the card service, which can't be had here: a console program that hosts the
// library's own contract over basicHttpBinding until Enter or the end of its input.
using BrireTo.BrasaTor.XLCardWCFService;
using System;
using System.IO;
using System.ServiceModel;

namespace BrireTo.BrasaTor.XLFKService
{
    public static class Program
    {
        /// <summary>
        /// 默认服务地址
        /// </summary>
        public const string DefaultAddress = "http://localhost:8733/XLFKService.svc";

        /// <summary>
        /// 在指定地址启动服务，卡信息取自程序旁的 cards.txt
        /// </summary>
        /// <param name="address">服务地址</param>
        public static ServiceHost Start(string address)
        {
            string cardsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cards.txt");
            ServiceHost host = new ServiceHost(new XLFKService(cardsFile), new Uri(address));
            host.AddServiceEndpoint(typeof(IXLFKService), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            string address = (args.Length > 0) ? args[0] : DefaultAddress;
            ServiceHost host = Start(address);
            Console.WriteLine("XLFKService stand-in listening on " + address + " (Enter stops it)");
            Console.ReadLine();
            host.Close();
        }
    }
}
