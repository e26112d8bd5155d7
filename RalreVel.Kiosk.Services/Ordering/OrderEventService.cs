/*
 * Records status events for orders and stages them through the event repository, and SaveChanges
 * commits the shared unit of work. One Add overload takes free text. The other builds the
 * description from a PaymentResult by reflection, so every payment field reaches the event log
 * without code for each field.
 */
using RalreVel.Kiosk.Core.Domain.Ordering;
using RalreVel.Kiosk.Core.Domain.Payment;
using RalreVel.Kiosk.Core.Enums;
using RalreVel.Kiosk.Data.Infrastructure;
using RalreVel.Kiosk.Data.Repositories;
using System;
using System.Reflection;

namespace RalreVel.Kiosk.Services.Ordering
{
    public class OrderEventService : IOrderEventService
    {
        private readonly IOrderEventRepository _eventRepository;
        private readonly IUnitOfWork _unitOfWork;

        public OrderEventService(IUnitOfWork unitOfWork, IOrderEventRepository eventRepository)
        {
            _unitOfWork = unitOfWork;
            _eventRepository = eventRepository;
        }

        /// <summary>
        /// Both collaborators are disposed through null-conditional calls, so a null dependency is
        /// skipped.
        /// </summary>
        public void Dispose()
        {
            _eventRepository?.Dispose();
            _unitOfWork?.Dispose();
        }

        public void SaveChanges()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Description may be null. Add only hands the event to the repository, and SaveChanges
        /// commits it.
        /// </summary>
        public void Add(int orderId, OrderStatus status, string description = null)
        {
            _eventRepository.Add(new OrderEvent
            {
                OrderId = orderId,
                OrderStatus = status,
                Description = description
            });
        }

        /// <summary>
        /// Each public property of PaymentResult whose ToString value is not blank adds one "Name:
        /// value" line. For example, Price 15000 gives "Price: 15000" followed by a newline. Null
        /// and blank properties add nothing.
        /// </summary>
        public void Add(int orderId, OrderStatus status, PaymentResult result)
        {
            var description = "";
            foreach (PropertyInfo property in (typeof(PaymentResult)).GetProperties())
            {
                if (property != null)
                {
                    var value = property.GetValue(result)?.ToString();
                    if (!string.IsNullOrWhiteSpace(value))
                        description += property.Name + ": "+ value + Environment.NewLine;
                }
            }

            _eventRepository.Add(new OrderEvent
            {
                OrderId = orderId,
                OrderStatus = status,
                Description = description
            });
        }
    }
}
