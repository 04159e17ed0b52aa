using System;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using System.Transactions;
using Castle.ActiveRecord.Framework;
using NHibernate;
using NHibernate.Cfg;

namespace Quadato.Core.DataBase
{
    /// <summary>
    /// Base of the mapped classes: each call opens its own session, and any failure of the
    /// database reaches the caller as ActiveRecordException. The session factory is configured
    /// from the hibernate-configuration section of the application's config file.
    /// </summary>
    public abstract class DataBaseRecord
    {
        private static ISessionFactory _sessionFactory;

        private static ISessionFactory sessionFactory
        {
            get
            {
                if (_sessionFactory == null)
                    _sessionFactory = new Configuration().Configure().AddAssembly(typeof(DataBaseRecord).Assembly).BuildSessionFactory();
                return _sessionFactory;
            }
        }

        /// <summary>
        /// Inserts the record; values that the database gives are read back.
        /// </summary>
        public void Create()
        {
            execute("create", session => session.Save(this));
        }

        /// <summary>
        /// Inserts a new record or updates a stored one.
        /// </summary>
        public void Save()
        {
            execute("save", session => session.SaveOrUpdate(this));
        }

        protected static T FindOne<T>(Expression<Func<T, bool>> condition)
        {
            T result = default(T);
            execute("find", session => result = session.Query<T>().Where(condition).SingleOrDefault());
            return result;
        }

        /// <summary>
        /// The one-way hash of an id that the services hand out, as hexadecimal text.
        /// </summary>
        protected static string Hash(Guid id)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(id.ToString()))).Replace("-", "");
        }

        private static void execute(string action, Action<ISession> work)
        {
            try
            {
                // An ambient transaction, such as the one the hosted services run in under Mono, would
                // take the connection and leave this session's own transaction unable to begin.
                using (new TransactionScope(TransactionScopeOption.Suppress))
                using (ISession session = sessionFactory.OpenSession())
                using (ITransaction transaction = session.BeginTransaction())
                {
                    work(session);
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                throw new ActiveRecordException(string.Format("Could not {0} the record: {1}", action, e.Message), e);
            }
        }
    }
}
