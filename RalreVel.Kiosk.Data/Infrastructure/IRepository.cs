/*
 * Declares generic add, update, delete and query operations over any BaseEntity type.
 */
namespace RalreVel.Kiosk.Data.Infrastructure
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using Core.Domain;

    public interface IRepository<T> : IDisposable where T : BaseEntity
    {
        void Add(T entity);

        void Update(T entity);

        void Delete(T entity);

        void DeletePermanent(T entity);

        void DeletePermanent(Expression<Func<T, bool>> where);

        T GetById(int id);

        T Get(Expression<Func<T, bool>> @where);

        /// <summary>
        /// Returning IQueryable lets callers compose further filters that run only when the query
        /// is enumerated.
        /// </summary>
        IQueryable<T> GetAll();

        IQueryable<T> GetMany(Expression<Func<T, bool>> @where);
    }
}
