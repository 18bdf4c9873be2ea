# Stand-in for the Iridium DirectIP gateway: answers each MT message on 127.0.0.1:PORT with an MT confirmation.
import socket, struct, sys

queues, reference = {}, 0
server = socket.create_server(("127.0.0.1", int(sys.argv[1])))
while True:
    conn, _ = server.accept()
    with conn, conn.makefile("rb") as stream:
        length = struct.unpack(">xH", stream.read(3))[0]
        client_msg_id, imei = struct.unpack(">3xI15s", stream.read(length)[:22])
        status, ref = -1, 0
        if imei.isdigit():
            reference += 1
            queues[imei] = status = queues.get(imei, 0) + 1
            ref = reference
        conn.sendall(struct.pack(">BHBHI15sIh", 1, 28, 0x44, 25, client_msg_id, imei, ref, status))
