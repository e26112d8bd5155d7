/*
 * Provides generic create, read, update and delete over one entity set of the ApplicationDbContext
 * shared through an IDbFactory. The constructor pulls the context from the factory and keeps its
 * set. Methods here only change tracked entities or build queries, and nothing is saved until the
 * context is committed elsewhere. Add and Update stamp local creation and update times. Delete
 * sets IsDeleted while DeletePermanent removes entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;

using RalreVel.Kiosk.Core.Domain;
using RalreVel.Kiosk.Data.Context;

namespace RalreVel.Kiosk.Data.Infrastructure
{
    public abstract class RepositoryBase<T> : IDisposable where T : BaseEntity
    {
        private ApplicationDbContext _dataContext;
        private readonly IDbSet<T> _dbSet;
        private bool _disposed;

        protected IDbFactory DbFactory { get; private set; }
        /// <summary>
        /// Fetches the context from the factory on first use and caches it in the field.
        /// </summary>
        protected ApplicationDbContext DbContext { get { return _dataContext ?? (_dataContext = DbFactory.Init()); } }

        protected RepositoryBase(IDbFactory dbFactory)
        {
            DbFactory = dbFactory;
            _dbSet = DbContext.Set<T>();
        }

        public virtual void Add(T entity)
        {
            entity.DateCreated = DateTime.Now;
            _dbSet.Add(entity);
        }

        public virtual void Update(T entity)
        {
            entity.DateUpdated = DateTime.Now;
            _dbSet.Attach(entity);
            // Attach leaves the entity Unchanged, so its state is set to Modified to have all of
            // its columns written on save.
            _dataContext.Entry(entity).State = EntityState.Modified;
        }

        public virtual void Delete(T entity)
        {
            // Soft delete: the row stays in the table and only IsDeleted is set.
            entity.IsDeleted = true;
        }

        public virtual void DeletePermanent(T entity)
        {
            _dbSet.Remove(entity);
        }

        public virtual void Delete(Expression<Func<T, bool>> where)
        {
            // AsEnumerable runs the query, so each match is loaded and flagged in memory without
            // being removed.
            IEnumerable<T> objects = _dbSet.Where<T>(where).AsEnumerable();
            foreach (var o in objects)
            {
                o.IsDeleted = true;
            }
        }

        public virtual void DeletePermanent(Expression<Func<T, bool>> where)
        {
            IEnumerable<T> objects = _dbSet.Where<T>(where).AsEnumerable();
            foreach (var o in objects)
            {
                _dbSet.Remove(o);
            }
        }

        /// <summary>
        /// Find looks among entities the context already tracks before querying, and returns null
        /// when no row has this key.
        /// </summary>
        public virtual T GetById(int id)
        {
            return _dbSet.Find(id);
        }

        /// <summary>
        /// Returns the whole set, soft-deleted rows included, as a query that runs only when
        /// enumerated.
        /// </summary>
        public virtual IQueryable<T> GetAll()
        {
            return _dbSet.AsQueryable();
        }

        public virtual IQueryable<T> GetMany(Expression<Func<T, bool>> where)
        {
            return _dbSet.Where(where);
        }

        public T Get(Expression<Func<T, bool>> where)
        {
            // Returns the first match, or null when nothing matches.
            return _dbSet.Where(where).FirstOrDefault<T>();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // The context belongs to the factory, which others share: only the reference
                    // is dropped.
                    _dataContext = null;
                }
            }

            _disposed = true;
        }

        public void Dispose()
        {
            // The factory is left to its owner, since other holders of it still use its context.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
