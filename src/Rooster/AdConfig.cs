using UnityEngine;

namespace Rooster{
}
