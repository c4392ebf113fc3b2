/*
 * These tests check the container through its public calls. Several registrations of one service
 * are all kept in order, and a plain resolve returns the newest one. A registered instance
 * replaces the earlier one. Constructor parameters are filled from registrations, including an
 * open generic singleton. A service that was never registered resolves to nothing. Each test
 * builds its own InversionOfControlWrapper, so registrations never carry over from one test to
 * another.
 */
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    public class ContainerTests
    {
        public interface IDecoder
        {
        }

        public class FirstDecoder : IDecoder
        {
        }

        public class SecondDecoder : IDecoder
        {
        }

        /// <summary>
        /// Consumer has two constructor parameters, so the container must supply both an IDecoder
        /// and an IObjectRecycler&lt;string&gt; from its own registrations when Consumer is
        /// resolved.
        /// </summary>
        public class Consumer
        {
            public Consumer(IDecoder decoder, IObjectRecycler<string> recycler)
            {
                Decoder = decoder;
                Recycler = recycler;
            }

            public IDecoder Decoder { get; }

            public IObjectRecycler<string> Recycler { get; }
        }

        [Fact]
        public void CreateAllReturnsEveryImplementationInRegistrationOrderAndCreateTheLast()
        {
            var container = new InversionOfControlWrapper();
            container.Register<IDecoder, SecondDecoder>();
            container.Register<IDecoder, FirstDecoder>();

            var all = container.CreateAll<IDecoder>().ToList();

            // SecondDecoder is registered before FirstDecoder, so CreateAll lists them in that
            // order, while Create returns the last one registered, FirstDecoder.
            Assert.Equal(new[] { typeof(SecondDecoder), typeof(FirstDecoder) }, all.Select(x => x.GetType()));
            Assert.IsType<FirstDecoder>(container.Create<IDecoder>());
        }

        [Fact]
        public void SecondInstanceReplacesTheFirstEvenAfterResolving()
        {
            var container = new InversionOfControlWrapper();
            var first = new FirstDecoder();
            var second = new FirstDecoder();
            container.RegisterInstance<IDecoder>(first);
            Assert.Same(first, container.Create<IDecoder>());

            // The first instance has already been resolved once before this registration, which is
            // the case the test covers.
            container.RegisterInstance<IDecoder>(second);

            Assert.Same(second, container.Create<IDecoder>());
            // Assert.Single shows the second instance took the first one's place instead of being
            // added beside it.
            Assert.Single(container.CreateAll<IDecoder>());
        }

        [Fact]
        public void ConstructorInjectionResolvesOpenGenericSingletons()
        {
            var container = new InversionOfControlWrapper();
            // Because of the open generic registration, IObjectRecycler<string> can be built as
            // ObjectRecycler<string> without its own registration. As a singleton, both consumers
            // receive the same recycler, while the plainly registered decoder is new for each
            // Consumer.
            container.RegisterSingleton(typeof(IObjectRecycler<>), typeof(ObjectRecycler<>));
            container.Register<IDecoder, SecondDecoder>();
            container.Register<Consumer, Consumer>();

            var one = container.Create<Consumer>();
            var two = container.Create<Consumer>();

            Assert.IsType<SecondDecoder>(one.Decoder);
            Assert.NotSame(one, two);
            Assert.NotSame(one.Decoder, two.Decoder);
            Assert.Same(one.Recycler, two.Recycler);
            Assert.IsType<ObjectRecycler<string>>(one.Recycler);
        }

        [Fact]
        public void UnregisteredServiceIsNotCreated()
        {
            var container = new InversionOfControlWrapper();

            Assert.False(container.IsRegisted<IDecoder>());
            Assert.Null(container.TryCreate<IDecoder>());
            // Here neither Consumer nor its decoder is registered, so Create must throw
            // InvalidOperationException, while TryCreate for IDecoder returns null.
            Assert.Throws<System.InvalidOperationException>(() => container.Create<Consumer>());
        }
    }
}
