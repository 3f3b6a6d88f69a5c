// Replacement for UniRx (Reactive Extensions for Unity), as far as the game uses it: Unit,
// Button.OnClickAsObservable(), ThrottleFirst on the engine's frame clock (Time.time, as UniRx's main-thread
// scheduler) and Subscribe(Action<T>). UniRx.Triggers and .Diagnostics are only imported: each holds an internal placeholder
// type, as a namespace with no type does not exist in a compiled assembly.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UniRx
{
	public struct Unit
	{
		public static readonly Unit Default = new Unit();
	}

	sealed class AnonymousObservable<T> : IObservable<T>
	{
		readonly Func<IObserver<T>, IDisposable> subscribe;
		public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
		public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer);
	}

	sealed class AnonymousObserver<T> : IObserver<T>
	{
		readonly Action<T> onNext;
		public AnonymousObserver(Action<T> onNext) { this.onNext = onNext; }
		public void OnNext(T value) => onNext(value);
		public void OnError(Exception error) => throw error;
		public void OnCompleted() { }
	}

	sealed class Disposable : IDisposable
	{
		Action dispose;
		public Disposable(Action dispose) { this.dispose = dispose; }
		public void Dispose() { dispose?.Invoke(); dispose = null; }
	}

	public static class UnityUIComponentExtensions
	{
		public static IObservable<Unit> OnClickAsObservable(this Button button) => new AnonymousObservable<Unit>(observer =>
		{
			UnityEngine.Events.UnityAction call = () => observer.OnNext(Unit.Default);
			button.onClick.AddListener(call);
			return new Disposable(() => button.onClick.RemoveListener(call));
		});
	}

	public static class Observable
	{
		/// <summary>Passes a value, then drops values until dueTime has passed on the frame clock.</summary>
		public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime) => new AnonymousObservable<T>(observer =>
		{
			double open = double.MinValue;
			return source.Subscribe(new AnonymousObserver<T>(value =>
			{
				if (Time.time < open) return;
				open = Time.time + dueTime.TotalSeconds;
				observer.OnNext(value);
			}));
		});
	}

	public static class ObservableExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new AnonymousObserver<T>(onNext));
	}
}

namespace UniRx.Triggers { static class Placeholder { } }
namespace UniRx.Diagnostics { static class Placeholder { } }
