/*
 * Read-only queries over the TREE set of the context, each filtered by customer id plus one node
 * field. Each ends in ToList, so the query runs at once and a miss gives an empty list, not null.
 * GetNodesByDate widens its day range before it filters. A static map from string keys to open
 * database transactions is also kept here, shared by every service instance.
 */
using ZenroVel.Model;
using ZenroVel.Model.Helpers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel;
using System.Transactions;

namespace ZenroVel
{
    public partial class BRITELINService : IGMSTService
    {
        public List<Tree> GetNodeByState(long CustomerId, int NodeState)
        {
            // State is matched as a raw int with no range check, so an unknown value just returns
            // an empty list.
            return _context.TREE.Where(t => t.TreeCustomerId == CustomerId && t.State == NodeState).ToList();
        }

        /// <summary>
        /// Nodes of the customer added between the two days, both days included.
        /// </summary>
        public List<Tree> GetNodesByDate(DateTime From, DateTime To, long CustomerId)
        {
            // From is cut to midnight and To becomes 23:59 of its own day. From 3 March 10:00 and
            // To 5 March 14:00 select AddDate from 3 March 00:00 up to 5 March 23:59:00.
            DateTime to = To.Date.AddHours(23).AddMinutes(59);
            return _context.TREE.Where(t => t.TreeCustomerId == CustomerId && t.AddDate >= From.Date && t.AddDate <= to).ToList();
        }

        public List<Tree> GetNodeByShortName(long CustomerId, string NodeShortName)
        {
            return _context.TREE.Where(t => t.TreeCustomerId == CustomerId && t.ShortName == NodeShortName).ToList();
        }

        public List<Tree> GetNodeBytName(long CustomerId, string NodeName)
        {
            return _context.TREE.Where(t => t.TreeCustomerId == CustomerId && t.Name == NodeName).ToList();
        }

        /// <summary>
        /// NodeType is compared as a raw int; the values follow the NodeType enum in BRITELINEnums.
        /// </summary>
        public List<Tree> GetNodeByType(long CustomerId, int NodeType)
        {
            return _context.TREE.Where(t => t.TreeCustomerId == CustomerId && t.Type == NodeType).ToList();
        }

        /// <summary>
        /// Being static, one map is shared by all instances and threads of the service, and
        /// ConcurrentDictionary lets them add and remove entries without extra locking.
        /// </summary>
        static ConcurrentDictionary<string, DbContextTransaction> Transactions = new ConcurrentDictionary<string, DbContextTransaction>();
    }
}
